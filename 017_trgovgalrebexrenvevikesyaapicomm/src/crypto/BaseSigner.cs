namespace tr.gov.galrebex.renvevik.esya.api.common.crypto
{
    /// <summary>
    /// Contract between a key holder and the signature engines: the engine hands over the
    /// to-be-signed bytes once and takes the signature value back (which may be null when the
    /// signer only records the bytes).
    /// </summary>
    public interface BaseSigner
    {
        byte[] sign(byte[] aData);

        /// <summary>
        /// Name in the form "RSA-with-SHA256" / "ECDSA-with-SHA384" (see Algorithms).
        /// </summary>
        string getSignatureAlgorithmStr();

        IAlgorithmParameterSpec getAlgorithmParameterSpec();
    }
}
