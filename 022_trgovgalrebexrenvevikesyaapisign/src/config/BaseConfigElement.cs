using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.signature.config
{
    /// <summary>
    /// A part of the signature config file, backed by its element.
    /// </summary>
    public class BaseConfigElement
    {
        protected XmlElement mElement;

        public BaseConfigElement(XmlElement aElement)
        {
            mElement = aElement;
        }

        public XmlElement Element
        {
            get { return mElement; }
        }

        /// <summary>
        /// Attribute value, or null when the element or attribute is absent or empty.
        /// </summary>
        protected string attribute(string aName)
        {
            string value = mElement == null ? "" : mElement.GetAttribute(aName).Trim();
            return value.Length == 0 ? null : value;
        }
    }
}
