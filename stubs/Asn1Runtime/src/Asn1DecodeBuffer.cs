// Stand-in for the Com.Objsys.Asn1.Runtime library: forward-reading BER decode buffer and the context that bounds one constructed element.
using System.Collections.Generic;
using System.IO;

namespace Com.Objsys.Asn1.Runtime
{
    public abstract class Asn1DecodeBuffer
    {
        protected byte[] mData;
        protected int mPos;
        private int mMarkPos;
        private int mMarkOpen;
        private bool mLastConstructed;

        // Indefinite-length headers read whose end-of-contents octets are still unread. EOC octets
        // are all alike, so a count is enough: MatchTag(EOC) consumes one, and a decode context
        // consumes those its finished children left behind before it looks at the next element.
        internal int OpenIndefinite;

        protected Asn1DecodeBuffer(byte[] data)
        {
            mData = data;
        }

        protected Asn1DecodeBuffer(Stream stream)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            mData = ms.ToArray();
        }

        /// <summary>Number of octets consumed so far.</summary>
        public int ByteCount
        {
            get { return mPos; }
        }

        public void Mark()
        {
            mMarkPos = mPos;
            mMarkOpen = OpenIndefinite;
        }

        /// <summary>Rewinds to the position saved by Mark.</summary>
        public void Reset()
        {
            mPos = mMarkPos;
            OpenIndefinite = mMarkOpen;
        }

        /// <summary>Form of the last header read by DecodeTagAndLength (for IMPLICIT constructed strings).</summary>
        internal bool LastConstructed
        {
            get { return mLastConstructed; }
        }

        internal byte ReadByte()
        {
            if (mPos >= mData.Length)
                throw new Asn1EndOfBufferException(this);
            return mData[mPos++];
        }

        internal byte[] ReadBytes(int count)
        {
            if (count < 0)
                throw new Asn1InvalidLengthException();
            if (count > mData.Length - mPos)
                throw new Asn1EndOfBufferException(this);
            byte[] result = new byte[count];
            System.Array.Copy(mData, mPos, result, 0, count);
            mPos += count;
            return result;
        }

        internal bool AtEoc()
        {
            if (mPos + 2 > mData.Length)
                throw new Asn1EndOfBufferException(this);
            return mData[mPos] == 0 && mData[mPos + 1] == 0;
        }

        /// <summary>Consumes end-of-contents octets (00 00).</summary>
        internal void MatchEoc()
        {
            if (!AtEoc())
            {
                Asn1Tag found = PeekTag();
                throw new Asn1TagMatchFailedException(this, Asn1Tag.EOC, found);
            }
            mPos += 2;
            if (OpenIndefinite > 0)
                OpenIndefinite--;
        }

        // Reads identifier and length octets; returns the length, -9999 if indefinite.
        private int ReadTagAndLength(Asn1Tag tag)
        {
            int b = ReadByte();
            tag.Class = (short)(b & 0xC0);
            tag.Form = (short)(b & 0x20);
            int id = b & 0x1F;
            if (id == 0x1F)
            {
                id = 0;
                do
                {
                    b = ReadByte();
                    id = (id << 7) | (b & 0x7F);
                } while ((b & 0x80) != 0);
            }
            tag.IdCode = id;

            int len = ReadByte();
            if (len == 0x80)
            {
                if (tag.Form != Asn1Tag.CONS)
                    throw new Asn1InvalidLengthException();
                return Asn1Const.INDEFINITE;
            }
            if ((len & 0x80) != 0)
            {
                int n = len & 0x7F;
                if (n > 4)
                    throw new Asn1InvalidLengthException();
                len = 0;
                for (int i = 0; i < n; i++)
                    len = (len << 8) | ReadByte();
                if (len < 0)
                    throw new Asn1InvalidLengthException();
            }
            if (len > mData.Length - mPos)
                throw new Asn1EndOfBufferException(this);
            return len;
        }

        /// <summary>Reads the next tag and length into <paramref name="tag"/>; returns the length (-9999 if indefinite).</summary>
        public int DecodeTagAndLength(Asn1Tag tag)
        {
            int len = ReadTagAndLength(tag);
            mLastConstructed = tag.Form == Asn1Tag.CONS;
            if (len == Asn1Const.INDEFINITE)
                OpenIndefinite++;
            return len;
        }

        /// <summary>The next tag, without consuming anything.</summary>
        public Asn1Tag PeekTag()
        {
            int len;
            return PeekTag(out len);
        }

        internal Asn1Tag PeekTag(out int length)
        {
            int pos = mPos;
            Asn1Tag tag = new Asn1Tag();
            try
            {
                length = ReadTagAndLength(tag);
            }
            finally
            {
                mPos = pos;
            }
            return tag;
        }

        /// <summary>Reads one complete element (tag, length, contents, nested EOCs) and returns its octets.</summary>
        internal byte[] ReadElement()
        {
            int start = mPos;
            SkipElement();
            byte[] result = new byte[mPos - start];
            System.Array.Copy(mData, start, result, 0, result.Length);
            return result;
        }

        private void SkipElement()
        {
            int len = ReadTagAndLength(new Asn1Tag());
            if (len != Asn1Const.INDEFINITE)
            {
                mPos += len;
                return;
            }
            while (!AtEoc())
                SkipElement();
            mPos += 2;
        }

        /// <summary>
        /// Reads contents octets: raw when primitive, else the segments of a constructed (BER) string,
        /// up to <paramref name="length"/> octets or the end-of-contents octets when -9999.
        /// </summary>
        internal List<byte[]> ReadSegments(bool constructed, int length)
        {
            List<byte[]> segments = new List<byte[]>();
            if (!constructed)
            {
                segments.Add(ReadBytes(length));
                return segments;
            }
            int end = mPos + length;
            while (length == Asn1Const.INDEFINITE ? !AtEoc() : mPos < end)
            {
                Asn1Tag tag = new Asn1Tag();
                int len = DecodeTagAndLength(tag);
                segments.AddRange(ReadSegments(tag.Constructed, len));
            }
            if (length == Asn1Const.INDEFINITE)
                MatchEoc();
            else if (mPos != end)
                throw new Asn1InvalidLengthException();
            return segments;
        }

        internal byte[] ReadContents(bool explicitTagging, Asn1Tag universalTag, int implicitLength)
        {
            bool constructed;
            int len;
            if (explicitTagging)
            {
                Asn1Tag tag = new Asn1Tag();
                len = DecodeTagAndLength(tag);
                if (tag.Class != universalTag.Class || tag.IdCode != universalTag.IdCode)
                    throw new Asn1TagMatchFailedException(this, universalTag, tag);
                constructed = tag.Constructed;
            }
            else
            {
                len = implicitLength;
                constructed = len == Asn1Const.INDEFINITE || mLastConstructed;
            }
            List<byte[]> segments = ReadSegments(constructed, len);
            if (segments.Count == 1)
                return segments[0];
            MemoryStream ms = new MemoryStream();
            foreach (byte[] s in segments)
                ms.Write(s, 0, s.Length);
            return ms.ToArray();
        }
    }

    public class Asn1BerDecodeBuffer : Asn1DecodeBuffer
    {
        public Asn1BerDecodeBuffer(byte[] data) : base(data)
        {
        }

        public Asn1BerDecodeBuffer(Stream stream) : base(stream)
        {
        }

        /// <summary>Reads an ENUMERATED value: its own tag when explicitTagging, else implicitLength contents octets.</summary>
        public int DecodeEnumValue(Asn1Tag tag, bool explicitTagging, int implicitLength)
        {
            int len = explicitTagging ? Asn1Type.MatchTag(this, tag) : implicitLength;
            return (int)Asn1Integer.FromTwosComplement(ReadBytes(len), this);
        }
    }

    /// <summary>Bounds the contents of one constructed element, of definite or indefinite (-9999) length.</summary>
    public class Asn1BerDecodeContext
    {
        private readonly Asn1BerDecodeBuffer mBuffer;
        private readonly int mStart;
        private readonly int mLength;
        private readonly int mDepth;

        public Asn1BerDecodeContext(Asn1BerDecodeBuffer buffer, int length)
        {
            mBuffer = buffer;
            mStart = buffer.ByteCount;
            mLength = length;
            mDepth = buffer.OpenIndefinite;
        }

        // Consumes the end-of-contents octets that finished nested elements left unread.
        private void Settle()
        {
            while (mBuffer.OpenIndefinite > mDepth)
                mBuffer.MatchEoc();
        }

        /// <summary>True once the contents are used up; for indefinite length, when end-of-contents is next (left unread).</summary>
        public bool Expired()
        {
            Settle();
            if (mLength == Asn1Const.INDEFINITE)
                return mBuffer.AtEoc();
            return mBuffer.ByteCount - mStart >= mLength;
        }

        /// <summary>
        /// True if the next element has the given tag. With advance its tag and length are consumed
        /// and elemLen receives the length (-9999 if indefinite); otherwise nothing is consumed.
        /// </summary>
        public bool MatchElemTag(int cls, int form, int id, IntHolder elemLen, bool advance)
        {
            if (Expired())
                return false;
            int len;
            Asn1Tag tag = mBuffer.PeekTag(out len);
            if (!tag.Equals(cls, form, id))
                return false;
            if (advance)
                len = mBuffer.DecodeTagAndLength(tag);
            if (elemLen != null)
                elemLen.mValue = len;
            return true;
        }
    }
}
