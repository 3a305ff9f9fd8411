using System.IO;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.document
{
    /// <summary>
    /// A document read from a stream; the stream is read to its end at construction. The XML is
    /// parsed with the encoding it declares; the URI, MIME type and encoding given are not used.
    /// </summary>
    public class StreamingDocument : Document
    {
        private readonly byte[] mContent;

        public StreamingDocument(Stream aStream, string aURI, string aMimeType, string aEncoding)
        {
            MemoryStream ms = new MemoryStream();
            aStream.CopyTo(ms);
            mContent = ms.ToArray();
        }

        protected override byte[] readBytes()
        {
            return mContent;
        }
    }
}
