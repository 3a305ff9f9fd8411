/*
 * Wraps a ds:X509Data element; add appends a ds:X509SubjectName child, after any existing
 * children, whose text is the given subject name.
 */
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509
{
    public class X509Data : KeyInfoElement
    {
        private readonly XmlElement mElement;

        internal X509Data(XmlElement aElement)
        {
            mElement = aElement;
        }

        public void add(X509SubjectName aElement)
        {
            XmlElement e = XmlSignatureUtil.createDs(mElement.OwnerDocument, "X509SubjectName");
            e.InnerText = aElement.Name;
            mElement.AppendChild(e);
        }
    }
}
