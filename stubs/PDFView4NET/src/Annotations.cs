// Stands in for O2S.Components.PDFView4NET.Annotations (commercial PDF viewer library, not served): the
// annotation types 015_DrasaRex reads and the FreeText text it changes, kept in the page's annotation
// dictionaries (iTextSharp.LGPLv2.Core), so PDFDocument.Save writes the change.
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace O2S.Components.PDFView4NET.Annotations
{
    public enum PDFAnnotationType
    {
        Unknown,
        Text,
        Link,
        FreeText,
        Line,
        Square,
        Circle,
        Highlight,
        Underline,
        StrikeOut,
        Stamp,
        Ink,
        Popup,
        FileAttachment,
        Widget
    }

    public class PDFAnnotation
    {
        protected readonly PdfDictionary mDictionary;

        internal PDFAnnotation(PdfDictionary aDictionary)
        {
            mDictionary = aDictionary;
        }

        public PDFAnnotationType Type
        {
            get
            {
                PdfName subtype = mDictionary.GetAsName(PdfName.Subtype);
                foreach (PDFAnnotationType type in System.Enum.GetValues(typeof(PDFAnnotationType)))
                {
                    if (subtype != null && subtype.Equals(new PdfName(type.ToString())))
                        return type;
                }
                return PDFAnnotationType.Unknown;
            }
        }

        /// <summary>The /T entry (the author in viewers); empty when missing.</summary>
        public string Author
        {
            get { return mDictionary.GetAsString(PdfName.T)?.ToUnicodeString() ?? ""; }
            set { mDictionary.Put(PdfName.T, new PdfString(value, PdfObject.TEXT_UNICODE)); }
        }

        /// <summary>
        /// The /Contents text; a new text drops the old appearance stream, so viewers draw the new one.
        /// </summary>
        public string Contents
        {
            get { return mDictionary.GetAsString(PdfName.Contents)?.ToUnicodeString() ?? ""; }
            set
            {
                mDictionary.Put(PdfName.Contents, new PdfString(value, PdfObject.TEXT_UNICODE));
                mDictionary.Remove(PdfName.Ap);
            }
        }

        internal static PDFAnnotation create(PdfDictionary aDictionary)
        {
            return PdfName.Freetext.Equals(aDictionary.GetAsName(PdfName.Subtype))
                ? new PDFFreeTextAnnotation(aDictionary) : new PDFAnnotation(aDictionary);
        }
    }

    public class PDFFreeTextAnnotation : PDFAnnotation
    {
        internal PDFFreeTextAnnotation(PdfDictionary aDictionary) : base(aDictionary)
        {
        }
    }

    public class PDFAnnotationCollection
    {
        private readonly List<PDFAnnotation> mAnnotations = new List<PDFAnnotation>();

        internal PDFAnnotationCollection(PdfArray aAnnots)
        {
            if (aAnnots == null)
                return;
            for (int i = 0; i < aAnnots.Size; i++)
            {
                PdfDictionary annotation = aAnnots.GetAsDict(i);
                if (annotation != null)
                    mAnnotations.Add(PDFAnnotation.create(annotation));
            }
        }

        public int Count => mAnnotations.Count;

        public PDFAnnotation this[int aIndex] => mAnnotations[aIndex];
    }
}
