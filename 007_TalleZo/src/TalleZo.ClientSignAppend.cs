/*
 * A BaseSigner that ignores the data passed to sign and returns the signature bytes supplied at
 * construction, reporting an RSA with SHA-256 algorithm and no parameters.
 */
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace TalleZo
{
    public class ClientSignAppend : BaseSigner
    {
        private readonly byte[] clientSignedData;

        public ClientSignAppend(byte[] clientSignedData)
        {
            this.clientSignedData = clientSignedData;
        }

        public IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return null;
        }

        public string getSignatureAlgorithmStr()
        {
            return "RSA-with-" + DigestAlgorithms.SHA256;
        }

        public byte[] sign(byte[] aData)
        {
            return clientSignedData;
        }
    }
}
