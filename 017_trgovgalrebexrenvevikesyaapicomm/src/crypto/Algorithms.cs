namespace tr.gov.galrebex.renvevik.esya.api.common.crypto
{
    /// <summary>
    /// Signature algorithm names as signers report them; crypto.alg.SignatureAlg.fromName reads
    /// the same names.
    /// </summary>
    public static class Algorithms
    {
        public const string SIGNATURE_RSA_SHA224 = "RSA-with-SHA224";
        public const string SIGNATURE_RSA_SHA256 = "RSA-with-SHA256";
        public const string SIGNATURE_RSA_SHA384 = "RSA-with-SHA384";
        public const string SIGNATURE_RSA_SHA512 = "RSA-with-SHA512";
        public const string SIGNATURE_ECDSA_SHA256 = "ECDSA-with-SHA256";
        public const string SIGNATURE_ECDSA_SHA384 = "ECDSA-with-SHA384";
    }
}
