using System.Collections.Generic;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    /// <summary>
    /// Certificate validation policies registered by name (for example a second policy for
    /// fiscal-seal certificates); a name registered again replaces the earlier policy. A null name is
    /// a name too (004 registers its policies under null).
    /// </summary>
    public class CertValidationPolicies
    {
        private readonly Dictionary<string, ValidationPolicy> mPolicies = new Dictionary<string, ValidationPolicy>();

        public CertValidationPolicies()
        { }

        public void register(string aName, ValidationPolicy aPolicy)
        {
            mPolicies[aName ?? ""] = aPolicy;
        }

        /// <summary>
        /// Null when no policy has this name.
        /// </summary>
        public ValidationPolicy getPolicy(string aName)
        {
            ValidationPolicy policy;
            return mPolicies.TryGetValue(aName ?? "", out policy) ? policy : null;
        }
    }
}
