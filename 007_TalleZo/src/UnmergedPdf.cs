/*
 * Packs a signature, a digest and PDF bytes into one byte array and splits them back out. The
 * layout is a 4-byte signature length, then a 4-byte digest length, then the signature, digest and
 * PDF bytes in that order; Create writes this layout and the properties read it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TalleZo
{
    public class UnmergedPdf
    {
        private byte[] _unmergedData;

        public UnmergedPdf(byte[] unmergedData)
        {
            _unmergedData = unmergedData;
        }

        public UnmergedPdf(Stream stream)
        {
            // Copies the stream from its current position to its end.
            using (var mem = new MemoryStream())
            {
                stream.CopyTo(mem);
                _unmergedData = mem.ToArray();
            }
        }

        public byte[] UnmergedPdfData => _unmergedData;
        private int signatureLength
        {
            // BinaryWriter writes the Int32 little-endian, while BitConverter follows the
            // machine's byte order.
            get { return System.BitConverter.ToInt32(_unmergedData.Take(4).ToArray(), 0); }
        }
        private int digestLength
        {
            get { return System.BitConverter.ToInt32(_unmergedData.Skip(4).Take(4).ToArray(), 0); }
        }
        public IEnumerable<byte> CAdESSignature
        {
            get 
            {
                return _unmergedData.Skip(8).Take(signatureLength);
            }
        }
        public IEnumerable<byte> Digest
        {
            get
            {
                // With a 3-byte signature and a 32-byte digest, the digest starts at 8 + 3 = 11
                // and the PDF data starts at 11 + 32 = 43.
                return _unmergedData.Skip(signatureLength + 8).Take(digestLength);
            }
        }
        public IEnumerable<byte> PdfData
        {
            get
            {
                return _unmergedData.Skip(8 + signatureLength + digestLength);
            }
        }

        public static UnmergedPdf Create(IEnumerable<byte> signature,
            IEnumerable<byte> digest,
            IEnumerable<byte> pdf)
        {
            MemoryStream ms = new MemoryStream();
            var writer = new BinaryWriter(ms);
            writer.Write(signature.Count());
            writer.Write(digest.Count());
            writer.Write(signature.ToArray());
            writer.Write(digest.ToArray());
            writer.Write(pdf.ToArray());
            writer.Close();

            return new UnmergedPdf(ms.ToArray());
        }
    }
}
