using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    public class ParameterConfig : BaseConfigElement
    {
        public ParameterConfig(XmlElement aElement) : base(aElement)
        {
            AddTimestampValidationData = attribute("add-timestamp-validation-data") == "true";
        }

        /// <summary>
        /// Read from the file and settable; the XAdES-T upgrade here adds no validation data, so
        /// nothing reads it yet.
        /// </summary>
        public bool AddTimestampValidationData { get; set; }
    }
}
