/*
 * Signable content held in memory as one byte array. Its content, stream and digest all come from
 * that array.
 */
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature
{
    public class SignableByteArray : ISignable
    {
        private readonly byte[] mContent;

        public SignableByteArray(byte[] aContent)
        {
            mContent = aContent;
        }

        public byte[] getContentData()
        {
            return mContent;
        }

        public Stream getAsInputStream()
        {
            // Each call gives a new read-only stream over the same array, starting at position 0.
            return new MemoryStream(mContent, false);
        }

        public byte[] getMessageDigest(DigestAlg aDigestAlg)
        {
            return DigestUtil.digest(aDigestAlg, mContent);
        }
    }
}
