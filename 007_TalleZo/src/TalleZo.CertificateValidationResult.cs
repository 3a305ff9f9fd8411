/*
 * Wraps a library CertificateStatusInfo and reports overall success and per-check details from it.
 */
using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;

namespace TalleZo
{
    public partial class CertificateValidationResult : ICertificateValidationResult
    {
        CertificateStatusInfo _certificateStatusInfo;
        internal CertificateValidationResult(CertificateStatusInfo certificateStatusInfo)
        {
            _certificateStatusInfo = certificateStatusInfo;
        }
        internal CertificateStatusInfo CertificateStatusInfo =>
            _certificateStatusInfo;

        /// <summary>
        /// True only when the status is VALID and every detail succeeded; VALID with no details
        /// gives true, and the value is never null.
        /// </summary>
        public bool? IsValidationSuccess =>
            CertificateStatusInfo.getCertificateStatus() == CertificateStatus.VALID &&
            CertificateStatusInfo.getDetails().All(x => x.isSuccessful());


        /// <summary>
        /// Projected lazily, so each enumeration creates new detail objects.
        /// </summary>
        public IEnumerable<CertificateValidationDetail> ValidationDetails =>
          CertificateStatusInfo.getDetails().Select(x => new CertificateValidationDetail(x));
    }
}
