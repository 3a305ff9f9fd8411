/*
 * Container layouts a package can have; providers are chosen by this value.
 */
namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    public enum PackageType
    {
        ASiC_S,
        
        ASiC_E,

        ODF,

        OCF,

        UCF
    }
}
