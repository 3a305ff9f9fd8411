/*
 * Wraps one generated SignerInfo, taken as an object or decoded from bytes, and gives out its
 * digest algorithm and its encoding.
 */
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using SignerInfo = tr.gov.galrebex.renvevik.esya.asn.cms.SignerInfo;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// One signer of a SignedData over the generated SignerInfo.
    /// </summary>
    public class ESignerInfo
    {
        private readonly SignerInfo mSignerInfo;

        public ESignerInfo(SignerInfo aSignerInfo)
        {
            mSignerInfo = aSignerInfo;
        }

        public ESignerInfo(byte[] aEncoded)
            : this(AsnCoder.decode(new SignerInfo(), aEncoded))
        { }

        public SignerInfo getObject()
        {
            return mSignerInfo;
        }

        public EAlgorithmIdentifier getDigestAlgorithm()
        {
            // A new wrapper is made on each call around the SignerInfo's digestAlgorithm field.
            return new EAlgorithmIdentifier(mSignerInfo.digestAlgorithm);
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mSignerInfo);
        }
    }
}
