/*
 * A fixed set of key algorithms, each a name and a dotted public-key object identifier; the
 * constructor is private, so RSA and ECDSA are the sole instances and can be compared by
 * reference.
 */
namespace tr.gov.galrebex.renvevik.esya.api.crypto.alg
{
    /// <summary>
    /// Key algorithm of a signature algorithm, with the object identifier of its public keys.
    /// </summary>
    public class AsymmetricAlg
    {
        public static readonly AsymmetricAlg RSA = new AsymmetricAlg("RSA", "1.2.840.113549.1.1.1");
        public static readonly AsymmetricAlg ECDSA = new AsymmetricAlg("ECDSA", "1.2.840.10045.2.1");

        private readonly string mName;
        private readonly string mOID;

        private AsymmetricAlg(string aName, string aOID)
        {
            mName = aName;
            mOID = aOID;
        }

        /// <summary>
        /// SignatureAlg builds its names from this value, as in "RSA-with-SHA256", so changing it
        /// changes every signature algorithm name that fromName looks up.
        /// </summary>
        public string getName()
        {
            return mName;
        }

        public string getOID()
        {
            return mOID;
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
