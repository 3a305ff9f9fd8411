/*
 * Adapts the card's BaseSigner to iText's IExternalSignature so that PadesSigner can have the
 * smart card sign. The algorithm names it reports are written by iText into the CMS structure,
 * while the card performs the actual signing.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using iTextSharp.text.pdf.security;
using tr.gov.galrebex.renvevik.esya.api.common.crypto;

namespace SmartCardSignature
{
    internal class SmartCardSignatureHelper : IExternalSignature
    {
        X509Certificate2 cert;
        /// <summary>
        /// Always reported as RSA, whatever key type the certificate has.
        /// </summary>
        string encryptionAlgorithm = "RSA";
        string hashingAlgorithm;

        BaseSigner smartCardSigner;

        public SmartCardSignatureHelper(X509Certificate2 cert, BaseSigner baseSigner, string algorithm)
        {
            this.cert = cert;
            this.smartCardSigner = baseSigner;

            // GetAllowedDigests turns a name such as "SHA-256" into its OID, and GetDigest turns
            // that back into iText's canonical name, so spelling variants are normalized.
            this.hashingAlgorithm = DigestAlgorithms.GetDigest(DigestAlgorithms.GetAllowedDigests(algorithm));
        }

        public string GetEncryptionAlgorithm()
        {
            return encryptionAlgorithm;
        }

        public string GetHashAlgorithm()
        {
            return hashingAlgorithm;
        }

        public byte[] Sign(byte[] data)
        {
            if(smartCardSigner != null)
            {
                return smartCardSigner.sign(data);
            }else
            {
                // Reached only when the constructor was given a null BaseSigner.
                throw new CryptographicUnexpectedOperationException("Smartcard signing process is failed.");
            }
        }
    }
}
