using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    /// <summary>
    /// A part of the XML signature config file, backed by its element.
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
        /// Attribute value, or null when the element or attribute is absent.
        /// </summary>
        protected string attribute(string aName)
        {
            if (mElement == null || !mElement.HasAttribute(aName))
                return null;
            return mElement.GetAttribute(aName);
        }
    }
}
