/*
 * Builds the value of a signature-policy-identifier signed attribute from a TurkishESigProfile,
 * reading the profile's policy OID, digest algorithm, digest and URI only when getValue is called.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Esf;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.profile;
using tr.gov.galrebex.renvevik.esya.api.common;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute
{
    /// <summary>
    /// The signature-policy-identifier attribute (EPES) naming a Turkish profile's policy: its
    /// OID, the digest of the policy document and, when known, its URI.
    /// </summary>
    public class SignaturePolicyIdentifierAttr : IAttribute
    {
        private readonly TurkishESigProfile mProfile;

        public SignaturePolicyIdentifierAttr(TurkishESigProfile aProfile)
        {
            mProfile = aProfile;
        }

        public DerObjectIdentifier getOID()
        {
            return PkcsObjectIdentifiers.IdAAEtsSigPolicyID;
        }

        public Asn1Encodable getValue()
        {
            // The OID, the digest algorithm and the digest must all be set. If any one is missing,
            // an ESYAException naming the profile is thrown before any ASN.1 is built.
            if (mProfile.getPolicyOID() == null || mProfile.getPolicyDigestAlg() == null || mProfile.getPolicyDigest() == null)
                throw new ESYAException(mProfile.getName() + " profilinin politika bilgileri (OID, özet) ayarlarda yok.");
            OtherHashAlgAndValue hash = new OtherHashAlgAndValue(
                new AlgorithmIdentifier(new DerObjectIdentifier(mProfile.getPolicyDigestAlg().getOID())),
                new DerOctetString(mProfile.getPolicyDigest()));
            // A null URI gives a SignaturePolicyId with no qualifiers. Otherwise the URI is added
            // as one qualifier under IdSpqEtsUri, encoded as an IA5String.
            SignaturePolicyId policyId = mProfile.getURI() == null
                ? new SignaturePolicyId(new DerObjectIdentifier(mProfile.getPolicyOID()), hash)
                : new SignaturePolicyId(new DerObjectIdentifier(mProfile.getPolicyOID()), hash,
                    new SigPolicyQualifierInfo(PkcsObjectIdentifiers.IdSpqEtsUri, new DerIA5String(mProfile.getURI())));
            return new SignaturePolicyIdentifier(policyId);
        }
    }
}
