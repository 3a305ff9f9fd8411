/*
 * Holds a SigningCertificateV2 value as the generated object, taken as given or decoded from DER
 * bytes. getEncoded turns the held object back into DER on each call.
 */
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using SigningCertificateV2 = tr.gov.galrebex.renvevik.esya.asn.cms.SigningCertificateV2;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// SigningCertificateV2 decoded into the generated class, which getObject hands out.
    /// </summary>
    public class ESigningCertificateV2
    {
        private readonly SigningCertificateV2 mObject;

        public ESigningCertificateV2(SigningCertificateV2 aObject)
        {
            mObject = aObject;
        }

        /// <summary>
        /// Decoding runs once, here; getObject then returns that same instance on every call.
        /// </summary>
        public ESigningCertificateV2(byte[] aEncoded)
            : this(AsnCoder.decode(new SigningCertificateV2(), aEncoded))
        { }

        public SigningCertificateV2 getObject()
        {
            return mObject;
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mObject);
        }
    }
}
