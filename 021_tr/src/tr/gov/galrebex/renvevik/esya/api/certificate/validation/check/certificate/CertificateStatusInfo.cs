using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate
{
    /// <summary>
    /// Result of validating one certificate: its status and the checks made along its path, in the
    /// order they were made.
    /// </summary>
    public class CertificateStatusInfo
    {
        private readonly ECertificate mCertificate;
        private readonly CertificateStatus mStatus;
        private readonly List<CheckResult> mDetails;

        internal CertificateStatusInfo(ECertificate aCertificate, CertificateStatus aStatus, List<CheckResult> aDetails)
        {
            mCertificate = aCertificate;
            mStatus = aStatus;
            mDetails = aDetails;
        }

        public ECertificate getCertificate()
        {
            return mCertificate;
        }

        public CertificateStatus getCertificateStatus()
        {
            return mStatus;
        }

        public List<CheckResult> getDetails()
        {
            return mDetails;
        }

        /// <summary>Every check, one a line.</summary>
        public string checkResultsToString()
        {
            return string.Join("\n", mDetails.Select(d => (d.isSuccessful() ? "+ " : "- ") + d));
        }

        /// <summary>The status and the checks that failed.</summary>
        public string getDetailedMessage()
        {
            IEnumerable<string> failed = mDetails.Where(d => !d.isSuccessful()).Select(d => d.ToString());
            return string.Join(" ", new[] { mStatus.textAl() }.Concat(failed));
        }
    }
}
