using System;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;
using tr.gov.galrebex.renvevik.esya.api.common.util.bag;

namespace tr.gov.galrebex.renvevik.esya.api.crypto.alg
{
    /// <summary>
    /// Signature algorithm named "&lt;RSA|ECDSA&gt;-with-&lt;digest&gt;" (for example
    /// "RSA-with-SHA256", the form signers report in getSignatureAlgorithmStr), with its object
    /// identifier. RSA_NONE and ECDSA_NONE stand for the bare key algorithms (public-key
    /// identifiers rsaEncryption and id-ecPublicKey), which carry no digest.
    /// </summary>
    public class SignatureAlg
    {
        public static readonly SignatureAlg RSA_NONE = new SignatureAlg(AsymmetricAlg.RSA, null, "NONE", "1.2.840.113549.1.1.1");
        public static readonly SignatureAlg RSA_SHA1 = new SignatureAlg(AsymmetricAlg.RSA, DigestAlg.SHA1, "SHA1", "1.2.840.113549.1.1.5");
        public static readonly SignatureAlg RSA_SHA224 = new SignatureAlg(AsymmetricAlg.RSA, DigestAlg.SHA224, "SHA224", "1.2.840.113549.1.1.14");
        public static readonly SignatureAlg RSA_SHA256 = new SignatureAlg(AsymmetricAlg.RSA, DigestAlg.SHA256, "SHA256", "1.2.840.113549.1.1.11");
        public static readonly SignatureAlg RSA_SHA384 = new SignatureAlg(AsymmetricAlg.RSA, DigestAlg.SHA384, "SHA384", "1.2.840.113549.1.1.12");
        public static readonly SignatureAlg RSA_SHA512 = new SignatureAlg(AsymmetricAlg.RSA, DigestAlg.SHA512, "SHA512", "1.2.840.113549.1.1.13");
        public static readonly SignatureAlg ECDSA_NONE = new SignatureAlg(AsymmetricAlg.ECDSA, null, "NONE", "1.2.840.10045.2.1");
        public static readonly SignatureAlg ECDSA_SHA1 = new SignatureAlg(AsymmetricAlg.ECDSA, DigestAlg.SHA1, "SHA1", "1.2.840.10045.4.1");
        public static readonly SignatureAlg ECDSA_SHA224 = new SignatureAlg(AsymmetricAlg.ECDSA, DigestAlg.SHA224, "SHA224", "1.2.840.10045.4.3.1");
        public static readonly SignatureAlg ECDSA_SHA256 = new SignatureAlg(AsymmetricAlg.ECDSA, DigestAlg.SHA256, "SHA256", "1.2.840.10045.4.3.2");
        public static readonly SignatureAlg ECDSA_SHA384 = new SignatureAlg(AsymmetricAlg.ECDSA, DigestAlg.SHA384, "SHA384", "1.2.840.10045.4.3.3");
        public static readonly SignatureAlg ECDSA_SHA512 = new SignatureAlg(AsymmetricAlg.ECDSA, DigestAlg.SHA512, "SHA512", "1.2.840.10045.4.3.4");

        private static readonly SignatureAlg[] sValues =
        {
            RSA_NONE, RSA_SHA1, RSA_SHA224, RSA_SHA256, RSA_SHA384, RSA_SHA512,
            ECDSA_NONE, ECDSA_SHA1, ECDSA_SHA224, ECDSA_SHA256, ECDSA_SHA384, ECDSA_SHA512
        };

        private readonly AsymmetricAlg mAsymmetricAlg;
        private readonly DigestAlg mDigestAlg;
        private readonly string mName;
        private readonly string mOID;

        private SignatureAlg(AsymmetricAlg aAsymmetricAlg, DigestAlg aDigestAlg, string aDigestPart, string aOID)
        {
            mAsymmetricAlg = aAsymmetricAlg;
            mDigestAlg = aDigestAlg;
            mName = aAsymmetricAlg.getName() + "-with-" + aDigestPart;
            mOID = aOID;
        }

        public string getName()
        {
            return mName;
        }

        public string getOID()
        {
            return mOID;
        }

        public AsymmetricAlg getAsymmetricAlg()
        {
            return mAsymmetricAlg;
        }

        /// <summary>
        /// Null for RSA_NONE and ECDSA_NONE.
        /// </summary>
        public DigestAlg getDigestAlg()
        {
            return mDigestAlg;
        }

        /// <summary>
        /// Looks the name up without regard to case; an unknown name throws ArgumentException.
        /// </summary>
        public static SignatureAlg fromName(string aName)
        {
            foreach (SignatureAlg alg in sValues)
            {
                if (string.Equals(alg.mName, aName, StringComparison.OrdinalIgnoreCase))
                    return alg;
            }
            throw new ArgumentException("Unknown signature algorithm name: " + aName);
        }

        /// <summary>
        /// An unknown object identifier throws ArgumentException.
        /// </summary>
        public static SignatureAlg fromOID(string aOID)
        {
            foreach (SignatureAlg alg in sValues)
            {
                if (alg.mOID == aOID)
                    return alg;
            }
            throw new ArgumentException("Unknown signature algorithm OID: " + aOID);
        }

        /// <summary>
        /// Takes a signature or a public-key algorithm identifier (rsaEncryption gives RSA_NONE,
        /// id-ecPublicKey ECDSA_NONE). No algorithm here has parameters, so the second value is
        /// null.
        /// </summary>
        public static Pair<SignatureAlg, IAlgorithmParameterSpec> fromAlgorithmIdentifier(EAlgorithmIdentifier aAlgId)
        {
            return new Pair<SignatureAlg, IAlgorithmParameterSpec>(fromOID(aAlgId.getAlgorithmOID()), null);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
