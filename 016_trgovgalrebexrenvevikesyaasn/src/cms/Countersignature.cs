/*
 * Gives the SignerInfo structure the name Countersignature without adding fields or changing how
 * it is encoded, decoded or printed, all of which it inherits. Its constructors only forward their
 * arguments to the matching SignerInfo constructors.
 */
using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type Countersignature. This 
 *              is abstract production to be instantiated such that 
 *              Countersignature can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * Countersignature ::=  SignerInfo
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
public class Countersignature : SignerInfo
{
    /// <summary>
    /// Runs once before first use of this type and calls SetKey2 with _cmsValues._rtkey, the same
    /// value ContentInfo uses, rather than the one from _etsi101733Values.
    /// </summary>
    static Countersignature()
    {
        SetKey2(_cmsValues._rtkey);
    }
    public Countersignature ()
    {
    }

    public Countersignature (CMSVersion version_, 
        SignerIdentifier sid_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, 
        SignedAttributes signedAttrs_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_, 
        Asn1OctetString signature_,
        UnsignedAttributes unsignedAttrs_)
     : base (version_, sid_, digestAlgorithm_, signedAttrs_, 
        signatureAlgorithm_, signature_, unsignedAttrs_)
    {
    }

    /// <summary>
    /// Shorter form without signed or unsigned attributes; what those fields hold afterwards is
    /// decided by the SignerInfo constructor.
    /// </summary>
    public Countersignature (CMSVersion version_, 
        SignerIdentifier sid_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, 
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_,
        Asn1OctetString signature_)
     : base (version_, sid_, digestAlgorithm_, signatureAlgorithm_, signature_)
    {
    }

    /// <summary>
    /// Takes the version as a long and the signature as raw bytes, leaving their conversion to the
    /// SignerInfo constructor.
    /// </summary>
    public Countersignature (long version_, 
        SignerIdentifier sid_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, 
        SignedAttributes signedAttrs_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_, 
        byte[] signature_,
        UnsignedAttributes unsignedAttrs_)
     : base (version_, sid_, digestAlgorithm_, signedAttrs_, 
        signatureAlgorithm_, signature_, unsignedAttrs_)
    {
    }

    public Countersignature (long version_, 
        SignerIdentifier sid_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, 
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_,
        byte[] signature_)
     : base (version_, sid_, digestAlgorithm_, signatureAlgorithm_, signature_)
    {
    }
}
}
