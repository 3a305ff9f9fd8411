using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.document
{
    /// <summary>
    /// A signed XML document to be read; parsed once, keeping whitespace, so that signatures
    /// read from it can be changed (upgraded, counter-signed) in place.
    /// </summary>
    public abstract class Document
    {
        private XmlDocument mXmlDocument;

        protected abstract byte[] readBytes();

        internal XmlDocument getXmlDocument()
        {
            if (mXmlDocument == null)
            {
                try
                {
                    XmlDocument doc = new XmlDocument { PreserveWhitespace = true };
                    doc.Load(new MemoryStream(readBytes()));
                    mXmlDocument = doc;
                }
                catch (XmlException e)
                {
                    throw new XMLSignatureException("XML belge okunamadı.", e);
                }
            }
            return mXmlDocument;
        }

        /// <summary>
        /// The document as it stands now (after changes made through its signatures).
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                if (mXmlDocument == null)
                    return readBytes();
                MemoryStream ms = new MemoryStream();
                XmlSignatureUtil.save(mXmlDocument, ms);
                return ms.ToArray();
            }
        }
    }
}
