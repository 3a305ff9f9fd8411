/*
 * Wraps a library ECertificate, built from an existing object, a base64 string or raw bytes. It
 * exposes the subject, issuer and validity fields as properties and offers a validation call
 * against a signer policy.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;

namespace TalleZo
{
    public class Certificate : ICertificate
    {
        private ECertificate _eCertificate;
        private long? _slotId;
        /// <summary>
        /// Only this constructor sets a slot id, defaulting to 0; the public constructors leave
        /// SlotId null.
        /// </summary>
        internal Certificate(ECertificate cert, long slotId = 0)
        {
            _eCertificate = cert;
            _slotId = slotId;
        }

        public Certificate(string base64Certificate)
        {
            _eCertificate = new ECertificate(base64Certificate);
        }

        public Certificate(byte[] certificate)
        {
            _eCertificate = new ECertificate(certificate);
        }

        public long? SlotId => _slotId;

        public ECertificate SignatureCertificate => _eCertificate;

        public string IssuerName => _eCertificate.getIssuer().getCommonNameAttribute();

        public string Email => _eCertificate.getEmail();

        public string CertificateSerialNumber => _eCertificate.getSerialNumber().ToString();

        public string OwnerName => _eCertificate.getSubject().getCommonNameAttribute();

        public string Serial => _eCertificate.getSubject().getSerialNumberAttribute();

        /// <summary>
        /// A missing date becomes DateTime.MinValue through GetValueOrDefault.
        /// </summary>
        public DateTime ValidAfter => _eCertificate.getNotBefore().GetValueOrDefault();

        public DateTime ValidBefore => _eCertificate.getNotAfter().GetValueOrDefault();

        public string Country => _eCertificate.getSubject().getCountryNameAttribute();

        public string OrganizationName => _eCertificate.getIssuer().getOrganizationNameAttribute();

        public bool IsExpired
        {
            get
            {
                var now = DateTime.Now;
                // True whenever the local time falls outside the inclusive validity window,
                // including before ValidAfter; a missing end date makes this always true.
                return !(now >= ValidAfter && now <= ValidBefore);
            }
        }

        public bool IsSelfIssued => _eCertificate.isSelfIssued();

        public bool IsTimeStampingCertificate => _eCertificate.isTimeStampingCertificate();

        public bool IsMaliMuhurCertificate => _eCertificate.isMaliMuhurCertificate();

        public ICertificateValidationResult ValidateCertificate(SignerPolicy policy = null)
        {
            try
            {
                // Uses a new default SignerPolicy when none is given, and validates as of the
                // current local time.
                ValidationSystem validationSystem = CertificateValidation.createValidationSystem((policy == null ? new SignerPolicy() : policy).Policy);
                validationSystem.setBaseValidationTime(DateTime.Now);
                return new CertificateValidationResult(CertificateValidation.validateCertificate(validationSystem, SignatureCertificate));
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception whose message ends with the
                // original exception text.
                throw new Exception("sertifika doğrulama sırasında hata meydana geldi" + e);
            }
        }
    }
}
