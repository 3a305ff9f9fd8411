// Stand-in for the Com.Objsys.Asn1.Runtime library: encode buffer that fills from the end toward the front.
using System;

namespace Com.Objsys.Asn1.Runtime
{
    public abstract class Asn1EncodeBuffer
    {
        // The encoding occupies mData[mOffset .. mData.Length).
        protected byte[] mData;
        protected int mOffset;

        protected Asn1EncodeBuffer()
        {
            mData = new byte[1024];
            mOffset = mData.Length;
        }

        internal int MsgLength
        {
            get { return mData.Length - mOffset; }
        }

        /// <summary>A copy of the octets written since construction or the last Reset.</summary>
        public byte[] MsgCopy
        {
            get
            {
                byte[] result = new byte[MsgLength];
                Array.Copy(mData, mOffset, result, 0, result.Length);
                return result;
            }
        }

        /// <summary>Empties the buffer.</summary>
        public virtual void Reset()
        {
            mOffset = mData.Length;
        }

        private void Ensure(int count)
        {
            if (mOffset >= count)
                return;
            int used = MsgLength;
            byte[] grown = new byte[Math.Max(mData.Length * 2, used + count + 256)];
            Array.Copy(mData, mOffset, grown, grown.Length - used, used);
            mData = grown;
            mOffset = grown.Length - used;
        }

        internal void Copy(byte value)
        {
            Ensure(1);
            mData[--mOffset] = value;
        }

        /// <summary>Prepends the octets; returns their count.</summary>
        internal int Copy(byte[] value)
        {
            Ensure(value.Length);
            mOffset -= value.Length;
            Array.Copy(value, 0, mData, mOffset, value.Length);
            return value.Length;
        }

        internal int EncodeLength(int length)
        {
            if (length == Asn1Const.INDEFINITE)
            {
                Copy(0x80);
                return 1;
            }
            if (length < 0x80)
            {
                Copy((byte)length);
                return 1;
            }
            int n = 0;
            for (int v = length; v > 0; v >>= 8, n++)
                Copy((byte)v);
            Copy((byte)(0x80 | n));
            return n + 1;
        }

        internal int EncodeTag(int cls, int form, int id)
        {
            if (id < 0x1F)
            {
                Copy((byte)(cls | form | id));
                return 1;
            }
            int n = 1;
            Copy((byte)(id & 0x7F));
            for (int v = id >> 7; v > 0; v >>= 7, n++)
                Copy((byte)(0x80 | (v & 0x7F)));
            Copy((byte)(cls | form | 0x1F));
            return n + 1;
        }

        /// <summary>Prepends identifier and length octets; returns their count.</summary>
        public int EncodeTagAndLength(int cls, int form, int id, int contentLength)
        {
            int n = EncodeLength(contentLength);
            return n + EncodeTag(cls, form, id);
        }

        public int EncodeTagAndLength(Asn1Tag tag, int contentLength)
        {
            return EncodeTagAndLength(tag.Class, tag.Form, tag.IdCode, contentLength);
        }
    }

    /// <summary>Writes definite, minimal lengths, so its output is also DER where the values are.</summary>
    public class Asn1BerEncodeBuffer : Asn1EncodeBuffer
    {
    }

    public class Asn1DerEncodeBuffer : Asn1BerEncodeBuffer
    {
    }
}
