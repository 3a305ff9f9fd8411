using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Security.Tests
{
    /// <summary>The PDF that the signing tests start from.</summary>
    public static class TestPdf
    {
        /// <summary>A one-page PDF holding one paragraph of text.</summary>
        public static byte[] WithText(string aText)
        {
            MemoryStream pdf = new MemoryStream();
            Document document = new Document();
            PdfWriter.GetInstance(document, pdf);
            document.Open();
            document.Add(new Paragraph(aText));
            document.Close();
            return pdf.ToArray();
        }
    }
}
