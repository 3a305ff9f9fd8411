using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Result of one signature: the worst of its checks (getDetails), and the status of the
    /// signer's certificate (null when the signature names no certificate).
    /// </summary>
    public interface SignatureValidationResult : ValidationResultDetail
    {
        CertificateStatusInfo getCertificateStatusInfo();

        List<ValidationResultDetail> getDetails();
    }
}
