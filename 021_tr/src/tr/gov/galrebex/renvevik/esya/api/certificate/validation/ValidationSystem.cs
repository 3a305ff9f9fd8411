using System;
using System.Collections.Generic;
using Org.BouncyCastle.X509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace tr.gov.galrebex.renvevik.esya.api.certificate.validation
{
    /// <summary>
    /// A policy with its trusted certificates loaded, and the time certificates are validated at
    /// (the moment of validation unless set).
    /// </summary>
    public class ValidationSystem
    {
        internal readonly ValidationPolicy mPolicy;
        internal readonly List<X509Certificate> mTrustedCertificates;
        internal DateTime? mBaseValidationTime;

        internal ValidationSystem(ValidationPolicy aPolicy, List<X509Certificate> aTrustedCertificates)
        {
            mPolicy = aPolicy;
            mTrustedCertificates = aTrustedCertificates;
        }

        public void setBaseValidationTime(DateTime aTime)
        {
            mBaseValidationTime = aTime;
        }
    }
}
