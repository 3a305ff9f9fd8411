using System.Collections.Generic;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy
{
    /// <summary>
    /// What a certificate is validated against: the trusted-certificate folder, the certificate
    /// store file, and the revocation checks to run in order. PolicyReader fills it from a policy
    /// file; a policy made with the constructor trusts nothing and checks no revocation.
    /// </summary>
    public class ValidationPolicy
    {
        internal string mTrustedCertificateFolder;
        internal string mCertificateStorePath;
        internal readonly List<RevocationSource> mRevocationSources = new List<RevocationSource>();

        public ValidationPolicy()
        {
        }
    }

    /// <summary>
    /// One revocation check of a policy: by OCSP or by CRL, at a fixed address or (null) at the
    /// addresses the certificate itself names.
    /// </summary>
    internal class RevocationSource
    {
        internal const string OCSP = "ocsp";
        internal const string CRL = "crl";

        internal readonly string mMethod;
        internal readonly string mUrl;

        internal RevocationSource(string aMethod, string aUrl)
        {
            mMethod = aMethod;
            mUrl = aUrl;
        }
    }
}
