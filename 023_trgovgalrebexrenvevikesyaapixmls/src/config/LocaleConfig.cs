/*
 * Locale configuration backed by an XML element, built directly or from the signature package's
 * locale config.
 */
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.config
{
    [System.Obsolete]
    public class LocaleConfig : BaseConfigElement
    {
        public LocaleConfig(XmlElement aElement) : base(aElement)
        {
        }

        /// <summary>
        /// Takes lc's Element, so a null lc throws before the base constructor runs.
        /// </summary>
        public LocaleConfig(tr.gov.galrebex.renvevik.esya.api.signature.config.LocaleConfig lc):base(lc.Element)
        {}
    }
}
