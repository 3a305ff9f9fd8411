/*
 * Keeps one shared manager that reads the certificate validation policy from certval-policy.xml in
 * the entry assembly's directory and caches it. getValidationPolicy reads the file only when
 * nothing is cached, so after reset the next call loads it again.
 */
using System.IO;
using System.Reflection;

using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace SignLib
{
    public class CertValidationPolicyManager
    {
        /// <summary>
        /// Created by the first getInstance call. Every later call returns this same object, so all
        /// callers share one cached policy.
        /// </summary>
        private static CertValidationPolicyManager instance;
        private ValidationPolicy validationPolicy = null;

        public ValidationPolicy getValidationPolicy()
        {
            init();
            return validationPolicy;
        }

        public static CertValidationPolicyManager getInstance()
        {
            if (instance == null)
            {
                instance = new CertValidationPolicyManager();
            }
            return instance;
        }

        private CertValidationPolicyManager()
        {
            init();
        }

        /// <summary>
        /// Clears only the cache. The file is read again on the next getValidationPolicy call, not
        /// here.
        /// </summary>
        public void reset()
        {
            validationPolicy = null;
        }

        private void init()
        {
            if (validationPolicy == null)
            {
                string EntryAssemblyPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location.ToString().Replace("draleVio.exe", ""));
                string validationPolicyXmlFile = EntryAssemblyPath + "/certval-policy.xml";

                // load policy file into PolicyReader
                validationPolicy = PolicyReader.readValidationPolicy(validationPolicyXmlFile);

            }
        }
    }
}
