/*
 * Signature container that returns fixed, already computed signature bytes whatever data it is
 * given, and leaves the signature dictionary unchanged; CreateSignedPdf uses it to complete
 * deferred signatures.
 */
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.security;
using System.IO;

namespace TalleZo
{
    public class PdfSignContainer : IExternalSignatureContainer
    {
        private byte[] _signature;
        public PdfSignContainer(byte[] signature)
        {
            _signature = signature;
        }

        public void ModifySigningDictionary(PdfDictionary signDic)
        {
        }

        public byte[] Sign(Stream data)
        {
            return _signature;
        }
    }
}
