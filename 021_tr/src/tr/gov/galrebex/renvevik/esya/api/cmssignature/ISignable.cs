using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature
{
    /// <summary>
    /// Content to be signed. Content that only knows its digest returns null (or throws) from the
    /// content getters; detached signing then uses getMessageDigest alone.
    /// </summary>
    public interface ISignable
    {
        byte[] getContentData();

        Stream getAsInputStream();

        /// <summary>Digest of the content with the given algorithm, or null if it is not known.</summary>
        byte[] getMessageDigest(DigestAlg aDigestAlg);
    }
}
