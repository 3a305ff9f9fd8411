using System;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace tr.gov.galrebex.renvevik.esya.api.crypto.alg
{
    /// <summary>
    /// Digest algorithm with its name ("SHA-256") and object identifier. Instances are compared by
    /// reference; fromName and fromOID hand back the same instances.
    /// </summary>
    public class DigestAlg
    {
        public static readonly DigestAlg MD5 = new DigestAlg("MD5", "1.2.840.113549.2.5");
        public static readonly DigestAlg RIPEMD160 = new DigestAlg("RIPEMD160", "1.3.36.3.2.1");
        public static readonly DigestAlg SHA1 = new DigestAlg("SHA-1", "1.3.14.3.2.26");
        public static readonly DigestAlg SHA224 = new DigestAlg("SHA-224", "2.16.840.1.101.3.4.2.4");
        public static readonly DigestAlg SHA256 = new DigestAlg("SHA-256", "2.16.840.1.101.3.4.2.1");
        public static readonly DigestAlg SHA384 = new DigestAlg("SHA-384", "2.16.840.1.101.3.4.2.2");
        public static readonly DigestAlg SHA512 = new DigestAlg("SHA-512", "2.16.840.1.101.3.4.2.3");

        private static readonly DigestAlg[] sValues = { MD5, RIPEMD160, SHA1, SHA224, SHA256, SHA384, SHA512 };

        private readonly string mName;
        private readonly string mOID;

        private DigestAlg(string aName, string aOID)
        {
            mName = aName;
            mOID = aOID;
        }

        public string getName()
        {
            return mName;
        }

        /// <summary>
        /// Dotted object identifier, for example "2.16.840.1.101.3.4.2.1" for SHA-256.
        /// </summary>
        public string getOID()
        {
            return mOID;
        }

        /// <summary>
        /// Looks the name up without regard to case ("SHA-256", "sha-256"); an unknown name throws
        /// ArgumentException.
        /// </summary>
        public static DigestAlg fromName(string aName)
        {
            foreach (DigestAlg alg in sValues)
            {
                if (string.Equals(alg.mName, aName, StringComparison.OrdinalIgnoreCase))
                    return alg;
            }
            throw new ArgumentException("Unknown digest algorithm name: " + aName);
        }

        /// <summary>
        /// An unknown object identifier throws ArgumentException.
        /// </summary>
        public static DigestAlg fromOID(string aOID)
        {
            foreach (DigestAlg alg in sValues)
            {
                if (alg.mOID == aOID)
                    return alg;
            }
            throw new ArgumentException("Unknown digest algorithm OID: " + aOID);
        }

        internal IDigest createDigest()
        {
            return DigestUtilities.GetDigest(mOID);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
