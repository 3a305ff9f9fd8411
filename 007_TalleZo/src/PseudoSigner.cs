/*
 * Signer that ignores the data handed to it and returns the signature bytes fixed in its
 * constructor, reporting RSA-with-SHA256 and no algorithm parameters.
 */
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace TalleZo
{
    public class PseudoSigner : BaseSigner
    {
        private byte[] _signatureValue;
        public PseudoSigner(byte[] signatureValue)
        {
            _signatureValue = signatureValue;
        }
        public virtual IAlgorithmParameterSpec getAlgorithmParameterSpec()
        {
            return null;
        }

        public virtual string getSignatureAlgorithmStr()
        {
            return "RSA-with-SHA256";
        }

        public byte[] sign(byte[] aData)
        {
            return _signatureValue;
        }
    }
}
