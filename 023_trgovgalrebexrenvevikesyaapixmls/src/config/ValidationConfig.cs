/*
 * Holds the certificate validation settings of an XML signature config. The policy file is read
 * the first time the default policy is asked for, then cached. A setter can replace the cached
 * policy, and the named policies are kept in a single CertValidationPolicies for the object's
 * lifetime.
 */
using System.IO;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.signature.config;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    /// <summary>
    /// Certificate validation settings: the default policy (read from the file the config names,
    /// on first use) and further policies registered by name.
    /// </summary>
    public class ValidationConfig : BaseConfigElement
    {
        /// <summary>
        /// A relative policy-file path is joined to this folder; Path.Combine keeps an absolute
        /// path as it is.
        /// </summary>
        private readonly string mBaseFolder;
        private readonly CertValidationPolicies mPolicies = new CertValidationPolicies();
        private ValidationPolicy mPolicy;

        public ValidationConfig(XmlElement aElement, string aBaseFolder) : base(aElement)
        {
            mBaseFolder = aBaseFolder;
        }

        public ValidationPolicy CertificateValidationPolicy
        {
            get
            {
                string file = attribute("policy-file");
                // The file is read only while nothing is cached, so a policy set here wins over
                // the file. Setting null makes the next get read the file again.
                if (mPolicy == null && !string.IsNullOrEmpty(file))
                    mPolicy = PolicyReader.readValidationPolicy(Path.Combine(mBaseFolder, file));
                return mPolicy;
            }
            set { mPolicy = value; }
        }

        public CertValidationPolicies getCertValidationPolicies()
        {
            return mPolicies;
        }
    }
}
