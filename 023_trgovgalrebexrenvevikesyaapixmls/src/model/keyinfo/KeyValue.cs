using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo
{
    /// <summary>
    /// A ds:KeyInfo child other than ds:X509Data (ds:KeyValue and the rest).
    /// </summary>
    public class KeyValue : KeyInfoElement
    {
        private readonly XmlElement mElement;

        internal KeyValue(XmlElement aElement)
        {
            mElement = aElement;
        }
    }
}
