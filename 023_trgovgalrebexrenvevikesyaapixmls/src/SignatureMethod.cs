/*
 * Closed set of seven signature algorithms, four RSA and three ECDSA, each pairing the URI of a
 * ds:SignatureMethod with the API's SignatureAlg. resolve serves signatures read from XML, and
 * fromAlgorithmName serves signers that report an algorithm name. Both scan one table in order and
 * throw XMLSignatureException when nothing matches. The SignatureAlg side gives callers the digest
 * and asymmetric parts they need when signing or verifying.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Signature algorithm of a SignedInfo: its XML-DSig URI and the API's SignatureAlg.
    /// </summary>
    public class SignatureMethod
    {
        public static readonly SignatureMethod RSA_SHA1 = new SignatureMethod("http://www.w3.org/2000/09/xmldsig#rsa-sha1", SignatureAlg.RSA_SHA1);
        public static readonly SignatureMethod RSA_SHA256 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#rsa-sha256", SignatureAlg.RSA_SHA256);
        public static readonly SignatureMethod RSA_SHA384 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#rsa-sha384", SignatureAlg.RSA_SHA384);
        public static readonly SignatureMethod RSA_SHA512 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#rsa-sha512", SignatureAlg.RSA_SHA512);
        public static readonly SignatureMethod ECDSA_SHA256 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha256", SignatureAlg.ECDSA_SHA256);
        public static readonly SignatureMethod ECDSA_SHA384 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha384", SignatureAlg.ECDSA_SHA384);
        public static readonly SignatureMethod ECDSA_SHA512 = new SignatureMethod("http://www.w3.org/2001/04/xmldsig-more#ecdsa-sha512", SignatureAlg.ECDSA_SHA512);

        /// <summary>
        /// resolve and fromAlgorithmName both search this table; it has no ECDSA with SHA-1 entry,
        /// so such a URI or name throws.
        /// </summary>
        private static readonly SignatureMethod[] sValues = { RSA_SHA1, RSA_SHA256, RSA_SHA384, RSA_SHA512, ECDSA_SHA256, ECDSA_SHA384, ECDSA_SHA512 };

        private readonly string mUrl;
        private readonly SignatureAlg mAlgorithm;

        private SignatureMethod(string aUrl, SignatureAlg aAlgorithm)
        {
            mUrl = aUrl;
            mAlgorithm = aAlgorithm;
        }

        public string Url
        {
            get { return mUrl; }
        }

        internal SignatureAlg Algorithm
        {
            get { return mAlgorithm; }
        }

        /// <summary>
        /// An unknown URI throws XMLSignatureException.
        /// </summary>
        public static SignatureMethod resolve(string aAlgorithmUri)
        {
            foreach (SignatureMethod m in sValues)
            {
                // This is an exact ordinal match on the URI, unlike fromAlgorithmName, which
                // ignores case.
                if (m.mUrl == aAlgorithmUri)
                    return m;
            }
            throw new XMLSignatureException("Desteklenmeyen imza yöntemi: " + aAlgorithmUri);
        }

        /// <summary>
        /// Takes the API's algorithm names ("RSA-with-SHA256", "ECDSA-with-SHA384").
        /// </summary>
        public static SignatureMethod fromAlgorithmName(string aAlgorithmName)
        {
            foreach (SignatureMethod m in sValues)
            {
                // The name is taken from the SignatureAlg, not from the URI, and case is ignored,
                // so "rsa-with-sha256" also resolves to RSA_SHA256.
                if (string.Equals(m.mAlgorithm.getName(), aAlgorithmName, StringComparison.OrdinalIgnoreCase))
                    return m;
            }
            throw new XMLSignatureException("Desteklenmeyen imza algoritması: " + aAlgorithmName);
        }

        public override string ToString()
        {
            return mUrl;
        }
    }
}
