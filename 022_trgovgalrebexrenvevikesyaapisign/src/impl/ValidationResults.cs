/*
 * Result objects used by the signature classes and by each container's verifyAll. A signature's
 * verify fills a list of ResultDetail entries and wraps it in a SignatureResult, and
 * checkCertificate adds the signer-certificate detail to the same list. ContainerResult verifies a
 * container's signatures and reduces their results to one container verdict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace tr.gov.galrebex.renvevik.esya.api.signature.impl
{
    /// <summary>
    /// An unchanging label, text and verdict for one check.
    /// </summary>
    internal class ResultDetail : ValidationResultDetail
    {
        private readonly string mCheck;
        private readonly string mResult;
        private readonly ResultType mType;

        internal ResultDetail(string aCheck, string aResult, ResultType aType)
        {
            mCheck = aCheck;
            mResult = aResult;
            mType = aType;
        }

        public string getCheckMessage()
        {
            return mCheck;
        }

        public string getCheckResult()
        {
            return mResult;
        }

        public ResultType getResultType()
        {
            return mType;
        }
    }

    /// <summary>
    /// The worst of the details decides: INVALID over INCOMPLETE over VALID.
    /// </summary>
    internal class SignatureResult : SignatureValidationResult
    {
        private readonly string mName;
        private readonly List<ValidationResultDetail> mDetails;
        private readonly CertificateStatusInfo mCertStatus;

        internal SignatureResult(string aName, List<ValidationResultDetail> aDetails, CertificateStatusInfo aCertStatus)
        {
            mName = aName;
            mDetails = aDetails;
            mCertStatus = aCertStatus;
        }

        public CertificateStatusInfo getCertificateStatusInfo()
        {
            return mCertStatus;
        }

        public List<ValidationResultDetail> getDetails()
        {
            return mDetails;
        }

        public string getCheckMessage()
        {
            return mName;
        }

        public string getCheckResult()
        {
            // One line per detail, written as "label: text" and joined with newlines.
            return string.Join("\n", mDetails.Select(d => d.getCheckMessage() + ": " + d.getCheckResult()));
        }

        public ResultType getResultType()
        {
            // For example, VALID and INCOMPLETE details give INCOMPLETE, and an empty list gives
            // VALID.
            if (mDetails.Any(d => d.getResultType() == ResultType.INVALID))
                return ResultType.INVALID;
            return mDetails.Any(d => d.getResultType() == ResultType.INCOMPLETE) ? ResultType.INCOMPLETE : ResultType.VALID;
        }

        /// <summary>
        /// Checks the signer certificate by the config's default policy at the signing time; without
        /// a policy the certificate stays NOT_CHECKED and the check is incomplete.
        /// </summary>
        internal static CertificateStatusInfo checkCertificate(Context aContext, ECertificate aCert, DateTime? aTime, List<ValidationResultDetail> aDetails)
        {
            // A signer without a certificate gets no certificate detail and a null status.
            if (aCert == null)
                return null;
            ValidationPolicy policy = aContext.getConfig() == null ? null : aContext.getConfig().getPolicy();
            if (policy == null)
            {
                // NOT_CHECKED makes this detail INCOMPLETE, so the whole signature is at best
                // INCOMPLETE.
                aDetails.Add(new ResultDetail("Sertifika", CertificateStatus.NOT_CHECKED.textAl(), ResultType.INCOMPLETE));
                return new CertificateStatusInfo(aCert, CertificateStatus.NOT_CHECKED, new List<CheckResult>());
            }
            ValidationSystem system = CertificateValidation.createValidationSystem(policy);
            // With a signing time, the certificate is checked as of that time; without one, no
            // base time is set.
            if (aTime.HasValue)
                system.setBaseValidationTime(aTime.Value);
            CertificateStatusInfo status = CertificateValidation.validateCertificate(system, aCert);
            // Any status other than VALID is recorded as INVALID.
            aDetails.Add(new ResultDetail("Sertifika", status.getDetailedMessage(),
                status.getCertificateStatus() == CertificateStatus.VALID ? ResultType.VALID : ResultType.INVALID));
            return status;
        }
    }

    internal class ContainerResult : ContainerValidationResult
    {
        /// <summary>
        /// Keys are the Signature objects passed in. Each getSignatures makes new wrappers, so
        /// look-ups must use this dictionary's own keys.
        /// </summary>
        private readonly Dictionary<Signature, SignatureValidationResult> mResults = new Dictionary<Signature, SignatureValidationResult>();

        internal ContainerResult(List<Signature> aSignatures)
        {
            // Each signature is verified once, here; the later calls only read the stored results.
            foreach (Signature signature in aSignatures)
                mResults[signature] = signature.verify();
        }

        public ContainerValidationResultType getResultType()
        {
            // A container with no signatures counts as CONTAINS_INVALID, as does one with any
            // INVALID signature; otherwise any INCOMPLETE result gives CONTAINS_INCOMPLETE.
            if (mResults.Count == 0 || mResults.Values.Any(r => r.getResultType() == ResultType.INVALID))
                return ContainerValidationResultType.CONTAINS_INVALID;
            return mResults.Values.Any(r => r.getResultType() == ResultType.INCOMPLETE)
                ? ContainerValidationResultType.CONTAINS_INCOMPLETE : ContainerValidationResultType.ALL_VALID;
        }

        public Dictionary<Signature, SignatureValidationResult> getSignatureValidationResults()
        {
            return mResults;
        }
    }
}
