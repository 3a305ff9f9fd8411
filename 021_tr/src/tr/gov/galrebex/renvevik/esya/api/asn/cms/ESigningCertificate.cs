/*
 * Wraps a generated SigningCertificate, taken from an existing object or decoded from its bytes.
 * getObject returns that same object and getEncoded encodes its current state, so changes made
 * through getObject appear in the encoding.
 */
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using SigningCertificate = tr.gov.galrebex.renvevik.esya.asn.cms.SigningCertificate;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// SigningCertificate decoded into the generated class, which getObject hands out.
    /// </summary>
    public class ESigningCertificate
    {
        private readonly SigningCertificate mObject;

        public ESigningCertificate(SigningCertificate aObject)
        {
            mObject = aObject;
        }

        public ESigningCertificate(byte[] aEncoded)
            : this(AsnCoder.decode(new SigningCertificate(), aEncoded))
        { }

        public SigningCertificate getObject()
        {
            return mObject;
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mObject);
        }
    }
}
