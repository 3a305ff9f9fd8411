using Org.BouncyCastle.Asn1;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute
{
    /// <summary>
    /// A signed attribute the caller adds to a signer (signing time, signature policy).
    /// </summary>
    public interface IAttribute
    {
        DerObjectIdentifier getOID();

        /// <summary>The single value of the attribute.</summary>
        Asn1Encodable getValue();
    }
}
