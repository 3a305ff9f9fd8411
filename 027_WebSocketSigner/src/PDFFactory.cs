/*
 * Picks the PDFUtil.CreatePdf overload that matches the form's runtime type, testing five types in
 * turn so the first match wins, and returns the bytes from that call.
 */
using WebSocketSigner.Basvuru;

namespace WebSocketSigner
{
    public class PDFFactory
    {
        public static byte[] CreatePdf(BasvuruTemel form, string fileName) 
        {
            byte[] fileBytes = null;
            if (form is EFaturaBasvuruFormIstek)
            {
                fileBytes = PDFUtil.CreatePdf((EFaturaBasvuruFormIstek)form, fileName);
            } else if (form is EntegrasyonBasvuru) {
                fileBytes = PDFUtil.CreatePdf((EntegrasyonBasvuru)form, fileName);
            } else if (form is EDefterBasvuru) {
                fileBytes = PDFUtil.CreatePdf((EDefterBasvuru)form, fileName);
            } else if (form is OKCBasvuru) {
                fileBytes = PDFUtil.CreatePdf((OKCBasvuru)form, fileName);
            } else if (form is EAPortalBasvuru) {
                fileBytes = PDFUtil.CreatePdf((EAPortalBasvuru)form, fileName);
            }
            // Stays null when the form is null or is none of the five tested types.
            return fileBytes;
        }
    }
}
