using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using ContentInfo = tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// CMS ContentInfo (content type and the [0] content) over the generated ContentInfo.
    /// </summary>
    public class EContentInfo
    {
        private readonly ContentInfo mContentInfo;

        public EContentInfo(ContentInfo aContentInfo)
        {
            mContentInfo = aContentInfo;
        }

        public EContentInfo(byte[] aEncoded)
            : this(AsnCoder.decode(new ContentInfo(), aEncoded))
        { }

        public ContentInfo getObject()
        {
            return mContentInfo;
        }

        /// <summary>
        /// DER of the content inside the [0] wrapper (for signed data, the SignedData).
        /// </summary>
        public byte[] getContent()
        {
            return AsnCoder.encode(mContentInfo.content);
        }

        /// <summary>
        /// Replaces the content with one complete encoded value (tag, length, contents).
        /// </summary>
        public void setContent(byte[] aContent)
        {
            mContentInfo.content = AsnCoder.decode(new Asn1OpenType(), aContent);
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mContentInfo);
        }
    }
}
