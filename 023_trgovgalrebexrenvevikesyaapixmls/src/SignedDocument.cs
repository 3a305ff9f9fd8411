using System.IO;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// A document of parallel (independent) signatures side by side under one root element.
    /// </summary>
    public class SignedDocument
    {
        private readonly Context mContext;
        private readonly XmlDocument mDocument;

        public SignedDocument(Context aContext)
        {
            mContext = aContext;
            mDocument = new XmlDocument { PreserveWhitespace = true };
            mDocument.AppendChild(mDocument.CreateElement("SignedDocument"));
        }

        /// <summary>
        /// A new signature, already placed in the document.
        /// </summary>
        public XMLSignature createSignature()
        {
            return new XMLSignature(mContext, true, mDocument, mDocument.DocumentElement);
        }

        public void write(Stream aStream)
        {
            XmlSignatureUtil.save(mDocument, aStream);
        }
    }
}
