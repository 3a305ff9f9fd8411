using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.crypto.util;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature
{
    /// <summary>
    /// A file as content; it is read when asked for, so the digest streams over the file.
    /// </summary>
    public class SignableFile : ISignable
    {
        private readonly FileInfo mFile;

        public SignableFile(FileInfo aFile)
        {
            mFile = aFile;
        }

        public byte[] getContentData()
        {
            return File.ReadAllBytes(mFile.FullName);
        }

        public Stream getAsInputStream()
        {
            return mFile.OpenRead();
        }

        public byte[] getMessageDigest(DigestAlg aDigestAlg)
        {
            using (Stream stream = mFile.OpenRead())
                return DigestUtil.digestStream(aDigestAlg, stream);
        }
    }
}
