/*
 * Wraps a generated SignerIdentifier, built either from an existing object or by decoding its
 * bytes, and encodes it back on request. getObject hands out that same object, so edits to it
 * change what getEncoded returns.
 */
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using SignerIdentifier = tr.gov.galrebex.renvevik.esya.asn.cms.SignerIdentifier;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// SignerIdentifier decoded into the generated class, which getObject hands out.
    /// </summary>
    public class ESignerIdentifier
    {
        private readonly SignerIdentifier mObject;

        public ESignerIdentifier(SignerIdentifier aObject)
        {
            mObject = aObject;
        }

        public ESignerIdentifier(byte[] aEncoded)
            : this(AsnCoder.decode(new SignerIdentifier(), aEncoded))
        { }

        public SignerIdentifier getObject()
        {
            return mObject;
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mObject);
        }
    }
}
