using System.IO;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    /// <summary>
    /// The signature config file (esya-signature-config.xml). Its format (all parts optional):
    /// <code>
    /// &lt;esya-signature-config&gt;
    ///   &lt;validation policy-file="certval-policy.xml"/&gt;
    ///   &lt;timestamp-server url="http://127.0.0.1:8318/" user="0" password="" digest-alg="SHA-256"/&gt;
    /// &lt;/esya-signature-config&gt;
    /// </code>
    /// A relative policy path is taken from the config file's folder. Without a policy the signer
    /// certificates are not checked.
    /// </summary>
    public class Config
    {
        private ValidationPolicy mPolicy;
        private TimestampConfig mTimestampConfig;

        public Config(string aConfigFilePath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(aConfigFilePath);
            string folder = Path.GetDirectoryName(Path.GetFullPath(aConfigFilePath));
            Part validation = new Part(doc.DocumentElement["validation"]);
            string policy = validation.get("policy-file");
            if (policy != null)
                mPolicy = PolicyReader.readValidationPolicy(Path.Combine(folder, policy));
            Part ts = new Part(doc.DocumentElement["timestamp-server"]);
            if (ts.Element != null)
            {
                string alg = ts.get("digest-alg");
                mTimestampConfig = new TimestampConfig(ts.get("url"), ts.get("user"), ts.get("password"),
                    alg == null ? DigestAlg.SHA256 : DigestAlg.fromName(alg));
            }
        }

        public void setTimestampConfig(TimestampConfig aConfig)
        {
            mTimestampConfig = aConfig;
        }

        internal TimestampConfig getTimestampConfig()
        {
            return mTimestampConfig;
        }

        /// <summary>The default certificate validation policy; null when the file names none.</summary>
        internal ValidationPolicy getPolicy()
        {
            return mPolicy;
        }

        private class Part : BaseConfigElement
        {
            public Part(XmlElement aElement) : base(aElement)
            { }

            public string get(string aName)
            {
                return attribute(aName);
            }
        }
    }
}
