/*
 * Validates a certificate at one moment: its own validity period, then a walk upward through the
 * trusted certificates until a self-signed root, then the policy's revocation checks for each link
 * of that path. Every check is appended to a shared details list in the order it ran. The first
 * failing check stops the walk and decides the returned status. createValidationSystem must run
 * first, because it loads the trusted certificates that validate searches for issuers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.crl;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.ocsp;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation
{
    /// <summary>
    /// Validates a certificate at the system's time: its own validity period (self check), the path
    /// to a self-signed root among the trusted certificates (each signature, each issuer's validity
    /// period, CA flag of intermediate issuers), then the revocation checks of the policy for every
    /// certificate of the path below the root. The first failure decides the status.
    /// </summary>
    public static class CertificateValidation
    {
        /// <summary>
        /// The check runs before an issuer is added, so a path of up to 17 certificates ending in a
        /// self-signed root still passes. Without this limit, trusted certificates that name each
        /// other as issuers would keep the loop climbing forever.
        /// </summary>
        private const int MAX_PATH_LENGTH = 16;

        /// <summary>
        /// Loads the trusted certificates the policy names: every certificate file of the folder
        /// (files that are not certificates are skipped) and every certificate of the store file.
        /// </summary>
        public static ValidationSystem createValidationSystem(ValidationPolicy aPolicy)
        {
            List<X509Certificate> trusted = new List<X509Certificate>();
            if (aPolicy.mTrustedCertificateFolder != null)
            {
                // Only files directly in the folder are read, not files in subfolders.
                foreach (string file in Directory.GetFiles(aPolicy.mTrustedCertificateFolder))
                {
                    try
                    {
                        // A file in the folder that fails to parse is skipped, so one stray file
                        // does not stop the trusted set from loading.
                        trusted.AddRange(readCertificates(file));
                    }
                    catch (Exception)
                    {
                        // not a certificate file
                    }
                }
            }
            // Unlike the folder, a store file that cannot be read or parsed throws out of this
            // method.
            if (aPolicy.mCertificateStorePath != null)
                trusted.AddRange(readCertificates(aPolicy.mCertificateStorePath));
            return new ValidationSystem(aPolicy, trusted);
        }

        public static CertificateStatusInfo validateCertificate(ValidationSystem aSystem, ECertificate aCert)
        {
            X509Certificate cert = new X509CertificateParser().ReadCertificate(aCert.getBytes());
            // With no base time set, the current moment is used. ToUniversalTime treats a DateTime
            // of Unspecified kind as local time before converting it.
            DateTime time = (aSystem.mBaseValidationTime ?? DateTime.UtcNow).ToUniversalTime();
            List<CheckResult> details = new List<CheckResult>();
            CertificateStatus status = validate(aSystem, cert, time, details);
            return new CertificateStatusInfo(aCert, status, details);
        }

        private static CertificateStatus validate(ValidationSystem aSystem, X509Certificate aCert, DateTime aTime, List<CheckResult> aDetails)
        {
            if (!checkPeriod(aCert, aTime, aDetails))
                return CertificateStatus.CERTIFICATE_SELF_CHECK_FAILURE;

            List<X509Certificate> path = new List<X509Certificate> { aCert };
            X509Certificate current = aCert;
            // Each pass finds the issuer of current among the trusted certificates, checks it, and
            // moves up one level.
            while (!isSelfSigned(current))
            {
                if (path.Count > MAX_PATH_LENGTH)
                {
                    aDetails.Add(new CheckResult("Sertifika zinciri: " + name(aCert), "Zincir " + MAX_PATH_LENGTH + " sertifikadan uzun", false));
                    return CertificateStatus.PATH_VALIDATION_FAILURE;
                }
                // Issuers are matched by subject name first, so several trusted certificates with
                // the same name (for example, one name with different keys) can all be candidates
                // here.
                List<X509Certificate> candidates = aSystem.mTrustedCertificates.Where(c => c.SubjectDN.Equivalent(current.IssuerDN)).ToList();
                if (candidates.Count == 0)
                {
                    aDetails.Add(new CheckResult("Yayıncı sertifika: " + name(current), "Güvenilir sertifikalar arasında yok: " + current.IssuerDN, false));
                    return CertificateStatus.NO_TRUSTED_CERT_FOUND;
                }
                // The first candidate whose public key verifies current's signature is taken as
                // the issuer; the rest are ignored.
                X509Certificate issuer = candidates.FirstOrDefault(c => signedBy(current, c));
                aDetails.Add(new CheckResult("İmza: " + name(current),
                    issuer != null ? "Yayıncının anahtarıyla doğrulandı: " + name(issuer) : "Yayıncının anahtarıyla doğrulanamadı: " + current.IssuerDN,
                    issuer != null));
                // The issuer's own validity period is checked at the same time as the certificate
                // being validated.
                if (issuer == null || !checkPeriod(issuer, aTime, aDetails))
                    return CertificateStatus.PATH_VALIDATION_FAILURE;
                // BouncyCastle returns -1 when the certificate is not a CA, so an intermediate
                // without the CA flag ends the walk; the self-signed root is exempt.
                if (!isSelfSigned(issuer) && issuer.GetBasicConstraints() < 0)
                {
                    aDetails.Add(new CheckResult("Yayıncı yetkisi: " + name(issuer), "Sertifikanın yayıncı (CA) yetkisi yok", false));
                    return CertificateStatus.PATH_VALIDATION_FAILURE;
                }
                path.Add(issuer);
                current = issuer;
            }
            // A self-signed certificate given directly never went through the trusted-list search,
            // so it passes only if it is itself trusted. A longer path already ends in a trusted
            // certificate.
            if (path.Count == 1 && !aSystem.mTrustedCertificates.Contains(aCert))
            {
                aDetails.Add(new CheckResult("Kök sertifika: " + name(aCert), "Kendinden imzalı sertifika güvenilir sertifikalar arasında yok", false));
                return CertificateStatus.NO_TRUSTED_CERT_FOUND;
            }

            if (aSystem.mPolicy.mRevocationSources.Count > 0)
            {
                // Each certificate is checked with its issuer, and the root is not checked. For
                // example, the path [leaf, intermediate, root] gives two checks: leaf with
                // intermediate, then intermediate with root.
                for (int i = 0; i < path.Count - 1; i++)
                {
                    if (!checkRevocation(aSystem.mPolicy, path[i], path[i + 1], aTime, aDetails))
                        return CertificateStatus.REVOCATION_CHECK_FAILURE;
                }
            }
            return CertificateStatus.VALID;
        }

        private static bool checkPeriod(X509Certificate aCert, DateTime aTime, List<CheckResult> aDetails)
        {
            // IsValid compares aTime with NotBefore and NotAfter. The result is recorded whether
            // it passes or fails.
            bool inPeriod = aCert.IsValid(aTime);
            aDetails.Add(new CheckResult("Geçerlilik süresi: " + name(aCert),
                (inPeriod ? "Süre içinde: " : "Süre dışında: ") + aTime.ToString("u")
                + " (" + aCert.NotBefore.ToString("u") + " - " + aCert.NotAfter.ToString("u") + ")",
                inPeriod));
            return inPeriod;
        }

        /// <summary>
        /// Runs the policy's revocation checks in order until one answers; false when the
        /// certificate is revoked or none answered.
        /// </summary>
        private static bool checkRevocation(ValidationPolicy aPolicy, X509Certificate aCert, X509Certificate aIssuer, DateTime aTime, List<CheckResult> aDetails)
        {
            List<string> errors = new List<string>();
            // Sources are tried in policy order. Only an ESYAException moves on to the next
            // source; any other exception leaves validateCertificate.
            foreach (RevocationSource source in aPolicy.mRevocationSources)
            {
                bool ocsp = source.mMethod == RevocationSource.OCSP;
                string method = ocsp ? "OCSP" : "SİL";
                try
                {
                    DateTime? revoked = ocsp
                        ? OcspChecker.check(aCert, aIssuer, source.mUrl, aTime)
                        : CrlChecker.check(aCert, aIssuer, source.mUrl, aTime);
                    aDetails.Add(new CheckResult("İptal durumu (" + method + "): " + name(aCert),
                        revoked == null ? "İptal edilmemiş" : "İptal edilmiş: " + revoked.Value.ToString("u"),
                        revoked == null));
                    // The first source that answers decides: a revoked answer returns false at
                    // once, without asking later sources.
                    return revoked == null;
                }
                catch (ESYAException e)
                {
                    errors.Add(method + ": " + e.Message);
                }
            }
            // When no source answered, a single failed entry holds every source's error message.
            aDetails.Add(new CheckResult("İptal durumu: " + name(aCert), "İptal bilgisi alınamadı. " + string.Join(" ", errors), false));
            return false;
        }

        private static bool isSelfSigned(X509Certificate aCert)
        {
            // Both the names and the signature must match. A certificate whose subject equals its
            // issuer but was signed by another key keeps the walk looking for an issuer.
            return aCert.SubjectDN.Equivalent(aCert.IssuerDN) && signedBy(aCert, aCert);
        }

        private static bool signedBy(X509Certificate aCert, X509Certificate aIssuer)
        {
            try
            {
                // A key that does not fit the signature algorithm throws; that is caught and
                // treated as not signed by this issuer.
                return aCert.IsSignatureValid(aIssuer.GetPublicKey());
            }
            catch (Exception)
            {
                // a key of another algorithm than the signature's
                return false;
            }
        }

        private static string name(X509Certificate aCert)
        {
            // The first common name is used when there is one; otherwise the whole subject name is
            // used.
            IList<string> cn = aCert.SubjectDN.GetValueList(X509Name.CN);
            return cn.Count > 0 ? cn[0] : aCert.SubjectDN.ToString();
        }

        private static IList<X509Certificate> readCertificates(string aPath)
        {
            // Every certificate in the file is returned, and the using block closes the file
            // afterwards.
            using (Stream stream = File.OpenRead(aPath))
            {
                return new X509CertificateParser().ReadCertificates(stream);
            }
        }
    }
}
