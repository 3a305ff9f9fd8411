/*
 * Defines a fixed set of certificate validation outcomes as static instances. The constructor is
 * private, so no other values can exist. Each outcome carries a constant name, returned by
 * ToString, and a Turkish message, returned by textAl.
 */
namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation
{
    /// <summary>
    /// Outcome of a certificate validation. Instances are compared by reference.
    /// </summary>
    public class CertificateStatus
    {
        /// <summary>
        /// Callers test a result with == against these shared fields, for example status ==
        /// CertificateStatus.VALID.
        /// </summary>
        public static readonly CertificateStatus VALID = new CertificateStatus("VALID", "Sertifika geçerli.");
        public static readonly CertificateStatus REVOCATION_CHECK_FAILURE = new CertificateStatus("REVOCATION_CHECK_FAILURE", "Sertifika iptal kontrolünden geçemedi.");
        public static readonly CertificateStatus CERTIFICATE_SELF_CHECK_FAILURE = new CertificateStatus("CERTIFICATE_SELF_CHECK_FAILURE", "Sertifika kendi kontrollerinden geçemedi.");
        public static readonly CertificateStatus NO_TRUSTED_CERT_FOUND = new CertificateStatus("NO_TRUSTED_CERT_FOUND", "Güvenilir kök sertifikaya ulaşılamadı.");
        public static readonly CertificateStatus PATH_VALIDATION_FAILURE = new CertificateStatus("PATH_VALIDATION_FAILURE", "Sertifika zinciri doğrulanamadı.");
        public static readonly CertificateStatus NOT_CHECKED = new CertificateStatus("NOT_CHECKED", "Sertifika kontrol edilmedi.");

        /// <summary>
        /// mName matches the name of the static field that holds each instance, so ToString gives
        /// "NOT_CHECKED" for NOT_CHECKED.
        /// </summary>
        private readonly string mName;
        private readonly string mText;

        private CertificateStatus(string aName, string aText)
        {
            mName = aName;
            mText = aText;
        }

        /// <summary>Turkish description of the status.</summary>
        public string textAl()
        {
            return mText;
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
