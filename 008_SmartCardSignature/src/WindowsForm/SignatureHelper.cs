using ESigner;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;

namespace SmartCardSignature.WindowsForm
{
    /// <summary>
    /// The signature algorithm for a certificate's key (SHA-256 digest; 005's SignatureAlgorithmPicker makes the choice):
    /// its name for the card signer and its XML-signature method.
    /// </summary>
    public static class SignatureHelper
    {
        public class SignatureConfig
        {
            public string Algorithms { get; set; }
            public SignatureMethod SignatureMethod { get; set; }
        }

        public static SignatureConfig GetSignatureConfigFromCertificate(ECertificate cert)
        {
            string algorithm = SignatureAlgorithmPicker.GetSignatureAlgorithm(cert.asX509Certificate2(), "SHA-256");
            return new SignatureConfig { Algorithms = algorithm, SignatureMethod = SignatureMethod.fromAlgorithmName(algorithm) };
        }
    }
}
