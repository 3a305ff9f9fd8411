using System;
using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    /// <summary>
    /// The XML signature config file. Its format (all parts optional):
    /// <code>
    /// &lt;xmlsignature-config&gt;
    ///   &lt;validation policy-file="certval-policy.xml"/&gt;
    ///   &lt;parameters add-timestamp-validation-data="false"/&gt;
    ///   &lt;timestamp-server url="http://127.0.0.1:8080/" customer-id="0" password="" digest-alg="SHA-256" timeout-ms="30000"/&gt;
    /// &lt;/xmlsignature-config&gt;
    /// </code>
    /// A relative policy-file path is taken from the config file's folder (or the current folder
    /// for a stream).
    /// </summary>
    public class Config
    {
        private readonly ValidationConfig mValidationConfig;
        private readonly ParameterConfig mParameters;

        public Config(string aConfigFilePath)
            : this(load(File.ReadAllBytes(aConfigFilePath)), Path.GetDirectoryName(Path.GetFullPath(aConfigFilePath)))
        { }

        public Config(Stream aConfigStream)
            : this(load(readAll(aConfigStream)), Directory.GetCurrentDirectory())
        { }

        private Config(XmlElement aRoot, string aBaseFolder)
        {
            mValidationConfig = new ValidationConfig(part(aRoot, "validation"), aBaseFolder);
            mParameters = new ParameterConfig(part(aRoot, "parameters"));
            XmlElement ts = part(aRoot, "timestamp-server");
            if (ts != null)
                TimestampConfig = new TimestampConfig(ts);
        }

        public ValidationConfig ValidationConfig
        {
            get { return mValidationConfig; }
        }

        public ParameterConfig Parameters
        {
            get { return mParameters; }
        }

        /// <summary>
        /// Time-stamp server used by the XAdES-T upgrade; null when the file names none.
        /// </summary>
        public TimestampConfig TimestampConfig { get; set; }

        private static XmlElement load(byte[] aContent)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(new MemoryStream(aContent));
                return doc.DocumentElement;
            }
            catch (XmlException e)
            {
                throw new XMLSignatureException("XML imza ayar dosyası okunamadı.", e);
            }
        }

        private static byte[] readAll(Stream aStream)
        {
            MemoryStream ms = new MemoryStream();
            aStream.CopyTo(ms);
            return ms.ToArray();
        }

        private static XmlElement part(XmlElement aRoot, string aName)
        {
            foreach (XmlNode node in aRoot.ChildNodes)
            {
                if (node is XmlElement e && e.LocalName == aName)
                    return e;
            }
            return null;
        }
    }
}
