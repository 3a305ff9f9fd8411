/*
 * Wraps a ds:KeyInfo element and exposes its child elements by position. get returns an X509Data
 * for a ds:X509Data child and a KeyValue wrapper for any other child, whatever its name.
 */
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo
{
    /// <summary>
    /// The ds:KeyInfo of a signature; get(i) wraps its i-th child element.
    /// </summary>
    public class KeyInfo
    {
        private readonly XmlElement mElement;

        internal KeyInfo(XmlElement aElement)
        {
            mElement = aElement;
        }

        internal XmlElement Element
        {
            get { return mElement; }
        }

        public int ElementCount
        {
            // Counts the same child list that get indexes, so valid indexes run from 0 to
            // ElementCount-1.
            get { return XmlSignatureUtil.children(mElement, null, null).Count; }
        }

        public KeyInfoElement get(int aIndex)
        {
            XmlElement e = XmlSignatureUtil.children(mElement, null, null)[aIndex];
            if (e.LocalName == "X509Data" && e.NamespaceURI == XmlSignatureUtil.NS_DS)
                return new X509Data(e);
            return new KeyValue(e);
        }
    }
}
