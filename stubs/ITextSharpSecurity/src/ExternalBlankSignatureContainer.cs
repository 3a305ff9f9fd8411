// Stands in for iText 5's iTextSharp.text.pdf.security.ExternalBlankSignatureContainer.
using System.IO;

namespace iTextSharp.text.pdf.security
{
    /// <summary>
    /// Reserves a signature without signing: the dictionary gets the filter and sub-filter, the
    /// contents stay empty (zeros), to be filled later with MakeSignature.SignDeferred.
    /// </summary>
    public class ExternalBlankSignatureContainer : IExternalSignatureContainer
    {
        private readonly PdfName mFilter;
        private readonly PdfName mSubFilter;

        public ExternalBlankSignatureContainer(PdfName filter, PdfName subFilter)
        {
            mFilter = filter;
            mSubFilter = subFilter;
        }

        public byte[] Sign(Stream data)
        {
            return new byte[0];
        }

        public void ModifySigningDictionary(PdfDictionary signDic)
        {
            signDic.Put(PdfName.Filter, mFilter);
            signDic.Put(PdfName.Subfilter, mSubFilter);
        }
    }
}
