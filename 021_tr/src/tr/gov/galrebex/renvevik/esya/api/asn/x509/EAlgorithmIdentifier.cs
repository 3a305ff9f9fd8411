using AlgorithmIdentifier = tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// Algorithm identifier (object identifier and optional parameters) over the generated
    /// AlgorithmIdentifier.
    /// </summary>
    public class EAlgorithmIdentifier
    {
        private readonly AlgorithmIdentifier mAlgorithmIdentifier;

        public EAlgorithmIdentifier(AlgorithmIdentifier aAlgorithmIdentifier)
        {
            mAlgorithmIdentifier = aAlgorithmIdentifier;
        }

        public EAlgorithmIdentifier(byte[] aEncoded)
            : this(AsnCoder.decode(new AlgorithmIdentifier(), aEncoded))
        { }

        public AlgorithmIdentifier getObject()
        {
            return mAlgorithmIdentifier;
        }

        /// <summary>
        /// Dotted object identifier of the algorithm.
        /// </summary>
        public string getAlgorithmOID()
        {
            return AsnCoder.oid(mAlgorithmIdentifier.algorithm);
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mAlgorithmIdentifier);
        }
    }
}
