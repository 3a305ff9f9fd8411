using System;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature.validation
{
    /// <summary>
    /// The signer certificate did not validate when P_VALIDATE_CERTIFICATE_BEFORE_SIGNING asked
    /// for validation before signing.
    /// </summary>
    public class CertificateValidationException : Exception
    {
        private readonly CertificateStatusInfo mCertStatusInfo;

        public CertificateValidationException(CertificateStatusInfo aCertStatusInfo)
            : base(aCertStatusInfo.getDetailedMessage())
        {
            mCertStatusInfo = aCertStatusInfo;
        }

        public CertificateStatusInfo getCertStatusInfo()
        {
            return mCertStatusInfo;
        }
    }
}
