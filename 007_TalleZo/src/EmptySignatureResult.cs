/*
 * Holds a prepared PDF with an empty signature slot, together with the digest that must be signed
 * for it, as CreateEmptySignature returns them.
 */
using System.IO;

namespace TalleZo
{
    public class EmptySignatureResult
    {
        public EmptySignatureResult(byte[] digest, Stream emptySignaturePdfStream)
        {
            this.DigestData = digest;
            this.EmptySignaturePdfStream = emptySignaturePdfStream;
        }
        public byte[] DigestData
        {
            get;
            private set;
        }

        public Stream EmptySignaturePdfStream
        {
            get;
            private set;
        }
    }
}
