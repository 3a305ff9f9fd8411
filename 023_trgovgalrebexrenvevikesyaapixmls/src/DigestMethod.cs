/*
 * Closed set of five SHA digests, each pairing the URI written into a ds:DigestMethod with the
 * API's DigestAlg. resolve goes from a URI read from a signature to its pair, and resolveFromName
 * goes from a DigestAlg chosen by code to the URI to write. Both scan the same table in order and
 * throw XMLSignatureException when nothing matches.
 */
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Digest algorithm of a reference: its XML-DSig URI and the API's DigestAlg.
    /// </summary>
    public class DigestMethod
    {
        public static readonly DigestMethod SHA_1 = new DigestMethod("http://www.w3.org/2000/09/xmldsig#sha1", DigestAlg.SHA1);
        public static readonly DigestMethod SHA_224 = new DigestMethod("http://www.w3.org/2001/04/xmldsig-more#sha224", DigestAlg.SHA224);
        public static readonly DigestMethod SHA_256 = new DigestMethod("http://www.w3.org/2001/04/xmlenc#sha256", DigestAlg.SHA256);
        public static readonly DigestMethod SHA_384 = new DigestMethod("http://www.w3.org/2001/04/xmldsig-more#sha384", DigestAlg.SHA384);
        public static readonly DigestMethod SHA_512 = new DigestMethod("http://www.w3.org/2001/04/xmlenc#sha512", DigestAlg.SHA512);

        /// <summary>
        /// Both lookups scan this array, so an entry missing from it cannot be resolved in either
        /// direction.
        /// </summary>
        private static readonly DigestMethod[] sValues = { SHA_1, SHA_224, SHA_256, SHA_384, SHA_512 };

        private readonly string mUrl;
        private readonly DigestAlg mAlgorithm;

        private DigestMethod(string aUrl, DigestAlg aAlgorithm)
        {
            mUrl = aUrl;
            mAlgorithm = aAlgorithm;
        }

        public string Url
        {
            get { return mUrl; }
        }

        internal DigestAlg Algorithm
        {
            get { return mAlgorithm; }
        }

        internal static DigestMethod resolve(string aAlgorithmUri)
        {
            foreach (DigestMethod m in sValues)
            {
                if (m.mUrl == aAlgorithmUri)
                    return m;
            }
            throw new XMLSignatureException("Desteklenmeyen özet yöntemi: " + aAlgorithmUri);
        }

        /// <summary>
        /// An algorithm without an XML-DSig URI here throws XMLSignatureException.
        /// </summary>
        public static DigestMethod resolveFromName(DigestAlg aDigestAlg)
        {
            foreach (DigestMethod m in sValues)
            {
                // The first entry with that algorithm wins; each DigestAlg appears only once in
                // the table, so the result is unique.
                if (m.mAlgorithm == aDigestAlg)
                    return m;
            }
            throw new XMLSignatureException("Desteklenmeyen özet algoritması: " + aDigestAlg);
        }

        public override string ToString()
        {
            return mUrl;
        }
    }
}
