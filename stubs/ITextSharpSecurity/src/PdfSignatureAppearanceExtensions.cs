// Stands in for iText 5's PdfSignatureAppearance.GetRangeStream(), which the port has as the
// RangeStream property, whose Read ends with -1 (Java style) instead of 0.
using System.IO;

namespace iTextSharp.text.pdf
{
    /// <summary>
    /// Each call wraps the port's range stream; the wrapper only reads, mapping any negative count
    /// to 0, disposes the inner stream with itself, and refuses seeking, length and writing.
    /// </summary>
    public static class PdfSignatureAppearanceExtensions
    {
        /// <summary>The bytes the signature covers (everything but /Contents), as a .NET stream.</summary>
        public static Stream GetRangeStream(this PdfSignatureAppearance sap)
        {
            return new RangeStream(sap.RangeStream);
        }

        private class RangeStream : Stream
        {
            private readonly Stream mInner;

            internal RangeStream(Stream aInner)
            {
                mInner = aInner;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                int n = mInner.Read(buffer, offset, count);
                return n < 0 ? 0 : n;
            }

            public override bool CanRead => true;
            public override bool CanSeek => false;
            public override bool CanWrite => false;
            public override long Length => throw new System.NotSupportedException();
            public override long Position { get => throw new System.NotSupportedException(); set => throw new System.NotSupportedException(); }
            public override void Flush() { }
            public override long Seek(long offset, SeekOrigin origin) => throw new System.NotSupportedException();
            public override void SetLength(long value) => throw new System.NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => throw new System.NotSupportedException();

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    mInner.Dispose();
                base.Dispose(disposing);
            }
        }
    }
}
