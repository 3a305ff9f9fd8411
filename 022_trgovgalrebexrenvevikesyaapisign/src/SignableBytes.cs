/*
 * Serves a byte array as signable data, with the name and MIME type given at construction; the URI
 * is always null. Each getContent call wraps the same array in a new read-only MemoryStream, and
 * closeContentStream closes only the most recent one.
 */
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Data held in memory.
    /// </summary>
    public class SignableBytes : Signable
    {
        private readonly byte[] mBytes;
        private readonly string mResourceName;
        private readonly string mMimeType;
        private Stream mStream;

        public SignableBytes(byte[] aBytes, string aResourceName, string aMimeType)
        {
            mBytes = aBytes;
            mResourceName = aResourceName;
            mMimeType = aMimeType;
        }

        public Stream getContent()
        {
            // Wraps the array itself rather than a copy, with writing disabled.
            mStream = new MemoryStream(mBytes, false);
            return mStream;
        }

        public byte[] getDigest(DigestAlg aDigestAlg)
        {
            // Hashes the whole array on each call; no digest is kept.
            return DigestUtil.digest(aDigestAlg, mBytes);
        }

        public string getURI()
        {
            return null;
        }

        public string getResourceName()
        {
            return mResourceName;
        }

        public string getMimeType()
        {
            return mMimeType;
        }

        public void closeContentStream()
        {
            if (mStream != null)
                mStream.Close();
        }
    }
}
