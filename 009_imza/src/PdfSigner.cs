using System;
using System.IO;
using TalleZo;

namespace imza
{
    /// <summary>
    /// Signs the PDF of code 90 (PAdES) through 007's PdfSigner with the first signing certificate of the card.
    /// Returns the signed PDF, or null after reporting the failure as a final result.
    /// </summary>
    public class PdfSigner
    {
        Log log = new Log();

        public byte[] SignPDF(string pin, byte[] pdf, string islem, string RecordCode, string isgUrl)
        {
            try
            {
                Terminal terminal;
                Certificate sertifika = islemler.KartSertifikasi(out terminal);
                using (MemoryStream imzali = TalleZo.PdfSigner.SignPdf(new MemoryStream(pdf), terminal.Index, sertifika.CertificateSerialNumber, pin))
                    return imzali.ToArray();
            }
            catch (Exception e)
            {
                log.write("Hata Kodu: -1. Pdf imzalama hatası: " + e.Message, true, islem, RecordCode, isgUrl);
                return null;
            }
        }
    }
}
