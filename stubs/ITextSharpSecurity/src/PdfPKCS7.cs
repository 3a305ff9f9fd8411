// Stands in for iText 5's iTextSharp.text.pdf.security.PdfPKCS7 over the port's
// iTextSharp.text.pdf.PdfPkcs7, which AcroFields.VerifySignature returns (converted implicitly).
using System.Linq;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;

namespace iTextSharp.text.pdf.security
{
    public class PdfPKCS7
    {
        private const string TIME_STAMPING = "1.3.6.1.5.5.7.3.8";

        private readonly PdfPkcs7 mInner;

        public PdfPKCS7(PdfPkcs7 inner)
        {
            mInner = inner;
        }

        public static implicit operator PdfPKCS7(PdfPkcs7 inner)
        {
            return inner == null ? null : new PdfPKCS7(inner);
        }

        public X509Certificate[] Certificates => mInner.Certificates;

        public X509Certificate[] SignCertificateChain => mInner.SignCertificateChain;

        /// <summary>
        /// A document time-stamp (ETSI.RFC3161): its signer is a time-stamp authority, whose
        /// certificate has the time-stamping extended key usage (RFC 3161, 2.3).
        /// </summary>
        public bool IsTsp
        {
            get
            {
                var usages = mInner.SigningCertificate.GetExtendedKeyUsage();
                return usages != null && usages.Any(u => u.Id == TIME_STAMPING);
            }
        }

        public string DigestAlgorithmOid => DigestUtilities.GetObjectIdentifier(mInner.GetHashAlgorithm()).Id;
    }
}
