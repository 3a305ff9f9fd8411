using System.IO;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Data that is signed or checked (detached content given through Context.setData). Validation
    /// only asks for getDigest, so a digest-only implementation is enough there.
    /// </summary>
    public interface Signable
    {
        Stream getContent();

        byte[] getDigest(DigestAlg aDigestAlg);

        string getURI();

        string getResourceName();

        string getMimeType();

        void closeContentStream();
    }
}
