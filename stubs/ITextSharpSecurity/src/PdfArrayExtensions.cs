// Stands in for iText 5's PdfArray.AsLongArray(), which iTextSharp.LGPLv2.Core's PdfArray lacks.
namespace iTextSharp.text.pdf
{
    public static class PdfArrayExtensions
    {
        /// <summary>The array's numbers (a signature's /ByteRange, for example).</summary>
        public static long[] AsLongArray(this PdfArray aArray)
        {
            long[] values = new long[aArray.Size];
            for (int i = 0; i < values.Length; i++)
                values[i] = aArray.GetAsNumber(i).LongValue;
            return values;
        }
    }
}
