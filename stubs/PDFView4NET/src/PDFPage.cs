// Stands in for O2S.Components.PDFView4NET.PDFPage and its collection (commercial PDF viewer library, not
// served): a page's annotations as 015_DrasaRex reads them, from the page's /Annots array (iTextSharp.LGPLv2.Core).
using System.Collections.Generic;
using iTextSharp.text.pdf;
using O2S.Components.PDFView4NET.Annotations;

namespace O2S.Components.PDFView4NET
{
    public class PDFPageCollection
    {
        private readonly List<PDFPage> mPages = new List<PDFPage>();

        internal PDFPageCollection(PdfReader aReader)
        {
            for (int i = 1; i <= aReader.NumberOfPages; i++)
                mPages.Add(new PDFPage(aReader.GetPageN(i)));
        }

        public int Count => mPages.Count;

        public PDFPage this[int aIndex] => mPages[aIndex];
    }

    public class PDFPage
    {
        public PDFAnnotationCollection Annotations { get; }

        internal PDFPage(PdfDictionary aPage)
        {
            Annotations = new PDFAnnotationCollection(aPage.GetAsArray(PdfName.Annots));
        }
    }
}
