// Stand-in for the Com.Objsys.Asn1.Runtime library: BOOLEAN, INTEGER, ENUMERATED, NULL, OBJECT IDENTIFIER, OCTET/BIT STRING and open types (X.690 8.2-8.19).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Numerics;
using System.Text;

namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>
    /// Most value types keep their value in a public mValue field, read their contents octets in
    /// Decode from the buffer's ReadContents with their _TAG, and pass the octets they build to the
    /// base EncodeContents. INTEGER and ENUMERATED share one two's-complement pair:
    /// ToTwosComplement(-129) drops redundant sign octets down to FF 7F, and FromTwosComplement
    /// sign-extends from the first octet back to -129. Asn1BigInteger reverses the octets because
    /// BigInteger byte arrays are little-endian. OBJECT IDENTIFIER merges the first two arcs, so
    /// 1.2.840 encodes as 2A 86 48, and decoding 42 gives back arcs 1 and 2. BIT STRING contents
    /// start with the unused-bits octet, which sets numbits on decode.
    /// </summary>
    public class Asn1Boolean : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 1);
        public bool mValue;

        public Asn1Boolean()
        {
        }

        public Asn1Boolean(bool value)
        {
            mValue = value;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            byte[] c = buffer.ReadContents(explicitTagging, _TAG, implicitLength);
            if (c.Length != 1)
                throw new Asn1InvalidLengthException();
            mValue = c[0] != 0;
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, _TAG, new byte[] { (byte)(mValue ? 0xFF : 0) });
        }

        public bool Equals(bool value)
        {
            return mValue == value;
        }

        public override bool Equals(object obj)
        {
            Asn1Boolean other = obj as Asn1Boolean;
            return other != null && other.mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue ? "TRUE" : "FALSE";
        }
    }

    public class Asn1Integer : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 2);
        public const long MAX = long.MaxValue;
        public long mValue;

        public Asn1Integer()
        {
        }

        public Asn1Integer(long value)
        {
            mValue = value;
        }

        internal static long FromTwosComplement(byte[] c, Asn1DecodeBuffer buffer)
        {
            if (c.Length == 0)
                throw new Asn1InvalidLengthException();
            if (c.Length > 8)
                throw new Asn1Exception("INTEGER value too large for 64 bits" + Asn1Exception.At(buffer));
            long v = (sbyte)c[0];
            for (int i = 1; i < c.Length; i++)
                v = (v << 8) | c[i];
            return v;
        }

        internal static byte[] ToTwosComplement(long value)
        {
            int n = 8;
            while (n > 1 && ((value >> ((n - 1) * 8 - 1)) == 0 || (value >> ((n - 1) * 8 - 1)) == -1))
                n--;
            byte[] c = new byte[n];
            for (int i = n - 1; i >= 0; i--, value >>= 8)
                c[i] = (byte)value;
            return c;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            mValue = FromTwosComplement(buffer.ReadContents(explicitTagging, _TAG, implicitLength), buffer);
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, _TAG, ToTwosComplement(mValue));
        }

        public bool Equals(long value)
        {
            return mValue == value;
        }

        public override bool Equals(object obj)
        {
            Asn1Integer other = obj as Asn1Integer;
            return other != null && other.mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class Asn1BigInteger : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 2);
        public BigInteger mValue;

        public Asn1BigInteger()
        {
        }

        public Asn1BigInteger(BigInteger value)
        {
            mValue = value;
        }

        /// <summary>Decimal digits, with an optional leading minus sign.</summary>
        public Asn1BigInteger(string value) : this(value, 10)
        {
        }

        /// <summary>Digits in the given radix (2, 8, 10 or 16), with an optional leading minus sign.</summary>
        public Asn1BigInteger(string value, int radix)
        {
            string s = value.Trim();
            bool negative = s.StartsWith("-");
            if (negative)
                s = s.Substring(1);
            BigInteger v = BigInteger.Zero;
            foreach (char ch in s)
            {
                int d = Convert.ToInt32(ch.ToString(), 16);
                if (d >= radix)
                    throw new FormatException(value);
                v = v * radix + d;
            }
            mValue = negative ? -v : v;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            byte[] c = buffer.ReadContents(explicitTagging, _TAG, implicitLength);
            if (c.Length == 0)
                throw new Asn1InvalidLengthException();
            Array.Reverse(c);
            mValue = new BigInteger(c);
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            byte[] c = mValue.ToByteArray();
            Array.Reverse(c);
            return EncodeContents(buffer, explicitTagging, _TAG, c);
        }

        public override bool Equals(object obj)
        {
            Asn1BigInteger other = obj as Asn1BigInteger;
            return other != null && other.mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class Asn1Enumerated : Asn1Type
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 10);
        public int mValue;

        public Asn1Enumerated()
        {
        }

        public Asn1Enumerated(int value)
        {
            mValue = value;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            mValue = (int)Asn1Integer.FromTwosComplement(buffer.ReadContents(explicitTagging, _TAG, implicitLength), buffer);
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, _TAG, Asn1Integer.ToTwosComplement(mValue));
        }

        public override bool Equals(object obj)
        {
            Asn1Enumerated other = obj as Asn1Enumerated;
            return other != null && other.mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue;
        }

        public override string ToString()
        {
            return mValue.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class Asn1Null : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 5);
        public static readonly Asn1Null NULL_VALUE = new Asn1Null();

        public Asn1Null()
        {
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            if (buffer.ReadContents(explicitTagging, _TAG, implicitLength).Length != 0)
                throw new Asn1InvalidLengthException();
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, _TAG, new byte[0]);
        }

        public override bool Equals(object obj)
        {
            return obj is Asn1Null;
        }

        public override int GetHashCode()
        {
            return 5;
        }

        public override string ToString()
        {
            return "NULL";
        }
    }

    public class Asn1ObjectIdentifier : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 6);
        public int[] mValue;

        public Asn1ObjectIdentifier()
        {
        }

        public Asn1ObjectIdentifier(int[] value)
        {
            mValue = value;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            byte[] c = buffer.ReadContents(explicitTagging, _TAG, implicitLength);
            if (c.Length == 0 || (c[c.Length - 1] & 0x80) != 0)
                throw new Asn1InvalidLengthException();
            List<long> subs = new List<long>();
            long v = 0;
            foreach (byte b in c)
            {
                v = (v << 7) | (uint)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    subs.Add(v);
                    v = 0;
                }
            }
            int[] arcs = new int[subs.Count + 1];
            long first = subs[0];
            arcs[0] = first < 40 ? 0 : first < 80 ? 1 : 2;
            arcs[1] = (int)(first - 40L * arcs[0]);
            for (int i = 1; i < subs.Count; i++)
                arcs[i + 1] = (int)subs[i];
            mValue = arcs;
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            if (mValue == null || mValue.Length < 2)
                throw new Asn1Exception("OBJECT IDENTIFIER needs at least two arcs");
            List<byte> c = new List<byte>();
            AddBase128(c, 40L * mValue[0] + mValue[1]);
            for (int i = 2; i < mValue.Length; i++)
                AddBase128(c, (uint)mValue[i]);
            return EncodeContents(buffer, explicitTagging, _TAG, c.ToArray());
        }

        private static void AddBase128(List<byte> c, long v)
        {
            int start = c.Count;
            c.Add((byte)(v & 0x7F));
            for (v >>= 7; v > 0; v >>= 7)
                c.Insert(start, (byte)(0x80 | (v & 0x7F)));
        }

        public override bool Equals(object obj)
        {
            Asn1ObjectIdentifier other = obj as Asn1ObjectIdentifier;
            if (other == null || other.mValue == null || mValue == null)
                return other != null && other.mValue == mValue;
            if (other.mValue.Length != mValue.Length)
                return false;
            for (int i = 0; i < mValue.Length; i++)
                if (other.mValue[i] != mValue[i])
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int h = 17;
            if (mValue != null)
                foreach (int a in mValue)
                    h = h * 31 + a;
            return h;
        }

        public override string ToString()
        {
            return mValue == null ? "" : string.Join(".", Array.ConvertAll(mValue, a => a.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public class Asn1OctetString : Asn1Type, IComparable
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 4);
        public byte[] mValue;

        public Asn1OctetString()
        {
        }

        public Asn1OctetString(byte[] value)
        {
            mValue = value;
        }

        public Asn1OctetString(byte[] value, int offset, int length)
        {
            mValue = new byte[length];
            Array.Copy(value, offset, mValue, 0, length);
        }

        /// <summary>Hexadecimal digits (white space ignored), for example "0A1B".</summary>
        public Asn1OctetString(string value)
        {
            string hex = value.Replace(" ", "").Replace("\t", "").Replace("\r", "").Replace("\n", "");
            mValue = new byte[hex.Length / 2];
            for (int i = 0; i < mValue.Length; i++)
                mValue[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
        }

        public int Length
        {
            get { return mValue == null ? 0 : mValue.Length; }
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            mValue = buffer.ReadContents(explicitTagging, _TAG, implicitLength);
        }

        /// <summary>With explicitTagging false only the octets are written (also used to re-emit sorted SET OF encodings).</summary>
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, _TAG, mValue ?? new byte[0]);
        }

        /// <summary>X.690 11.6 order: octet-wise unsigned, the shorter value padded with trailing zero octets.</summary>
        public int CompareTo(object obj)
        {
            byte[] a = mValue ?? new byte[0];
            byte[] b = ((Asn1OctetString)obj).mValue ?? new byte[0];
            for (int i = 0; i < Math.Max(a.Length, b.Length); i++)
            {
                int x = i < a.Length ? a[i] : 0;
                int y = i < b.Length ? b[i] : 0;
                if (x != y)
                    return x - y;
            }
            return 0;
        }

        public override bool Equals(object obj)
        {
            Asn1OctetString other = obj as Asn1OctetString;
            return other != null && BytesEqual(other.mValue, mValue);
        }

        public override int GetHashCode()
        {
            return BytesHash(mValue);
        }

        public override string ToString()
        {
            return ToHex(mValue);
        }
    }

    public class Asn1BitString : Asn1Type
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 3);
        public byte[] mValue;
        public int numbits;
        /// <summary>NamedBitList: trailing zero bits are left out of the encoding (X.690 11.2.2).</summary>
        public bool trimZeroBits;

        public Asn1BitString()
        {
        }

        public Asn1BitString(int numbits, byte[] data)
        {
            this.numbits = numbits;
            mValue = data;
        }

        public Asn1BitString(bool[] bits)
        {
            numbits = bits.Length;
            mValue = new byte[(bits.Length + 7) / 8];
            for (int i = 0; i < bits.Length; i++)
                if (bits[i])
                    mValue[i / 8] |= (byte)(0x80 >> (i % 8));
        }

        public Asn1BitString(BitArray bits) : this(ToBools(bits))
        {
        }

        /// <summary>Value notation: 'bits'B or 'hex'H; plain 0/1 digits are read as bits.</summary>
        public Asn1BitString(string value)
        {
            string s = value.Trim();
            if (s.EndsWith("'H") || s.EndsWith("'h"))
            {
                string hex = s.Substring(1, s.Length - 3);
                numbits = hex.Length * 4;
                mValue = new byte[(numbits + 7) / 8];
                for (int i = 0; i < hex.Length; i++)
                    mValue[i / 2] |= (byte)(Convert.ToInt32(hex.Substring(i, 1), 16) << (i % 2 == 0 ? 4 : 0));
                return;
            }
            s = s.Trim('\'').TrimEnd('B', 'b').Trim('\'');
            bool[] bits = new bool[s.Length];
            for (int i = 0; i < s.Length; i++)
                bits[i] = s[i] == '1';
            Asn1BitString b = new Asn1BitString(bits);
            numbits = b.numbits;
            mValue = b.mValue;
        }

        private static bool[] ToBools(BitArray bits)
        {
            bool[] result = new bool[bits.Length];
            bits.CopyTo(result, 0);
            return result;
        }

        // Number of significant bits of mValue.
        private int BitCount()
        {
            int max = mValue == null ? 0 : mValue.Length * 8;
            int n = numbits > 0 && numbits <= max ? numbits : max;
            if (trimZeroBits)
                while (n > 0 && (mValue[(n - 1) / 8] & (0x80 >> ((n - 1) % 8))) == 0)
                    n--;
            return n;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // In constructed (BER) form every segment starts with its own unused-bits octet.
            bool constructed;
            int len;
            if (explicitTagging)
            {
                Asn1Tag tag = new Asn1Tag();
                len = buffer.DecodeTagAndLength(tag);
                if (tag.Class != 0 || tag.IdCode != 3)
                    throw new Asn1TagMatchFailedException(buffer, _TAG, tag);
                constructed = tag.Constructed;
            }
            else
            {
                len = implicitLength;
                constructed = len == Asn1Const.INDEFINITE || buffer.LastConstructed;
            }
            List<byte> data = new List<byte>();
            int unused = 0;
            foreach (byte[] seg in buffer.ReadSegments(constructed, len))
            {
                if (seg.Length == 0 || seg[0] > 7)
                    throw new Asn1InvalidLengthException();
                unused = seg[0];
                for (int i = 1; i < seg.Length; i++)
                    data.Add(seg[i]);
            }
            mValue = data.ToArray();
            numbits = mValue.Length * 8 - unused;
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int bits = BitCount();
            byte[] c = new byte[(bits + 7) / 8 + 1];
            c[0] = (byte)((8 - bits % 8) % 8);
            if (bits > 0)
            {
                Array.Copy(mValue, 0, c, 1, c.Length - 1);
                c[c.Length - 1] &= (byte)(0xFF << c[0]);
            }
            return EncodeContents(buffer, explicitTagging, _TAG, c);
        }

        internal bool IsSet(int bit)
        {
            return mValue != null && bit / 8 < mValue.Length && (mValue[bit / 8] & (0x80 >> (bit % 8))) != 0;
        }

        public override bool Equals(object obj)
        {
            Asn1BitString other = obj as Asn1BitString;
            if (other == null)
                return false;
            int n = BitCount();
            if (other.BitCount() != n)
                return false;
            for (int i = 0; i < n; i++)
                if (IsSet(i) != other.IsSet(i))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int h = BitCount();
            for (int i = 0; i < BitCount(); i++)
                h = h * 31 + (IsSet(i) ? 1 : 0);
            return h;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("'");
            for (int i = 0; i < BitCount(); i++)
                sb.Append(IsSet(i) ? '1' : '0');
            return sb.Append("'B").ToString();
        }
    }

    /// <summary>An open type or ANY: the complete encoding (tag, length and contents) kept as it was read.</summary>
    public class Asn1OpenType : Asn1Type
    {
        public byte[] mValue;

        public Asn1OpenType()
        {
        }

        /// <summary>Reads one whole element; with explicitTagging false, implicitLength octets (or the elements up to end-of-contents).</summary>
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            if (explicitTagging)
            {
                mValue = buffer.ReadElement();
                return;
            }
            if (implicitLength != Asn1Const.INDEFINITE)
            {
                mValue = buffer.ReadBytes(implicitLength);
                return;
            }
            List<byte> all = new List<byte>();
            while (!buffer.AtEoc())
                all.AddRange(buffer.ReadElement());
            mValue = all.ToArray();
        }

        /// <summary>Writes the kept octets unchanged.</summary>
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return buffer.Copy(mValue ?? new byte[0]);
        }

        public override bool Equals(object obj)
        {
            Asn1OpenType other = obj as Asn1OpenType;
            return other != null && BytesEqual(other.mValue, mValue);
        }

        public override int GetHashCode()
        {
            return BytesHash(mValue);
        }

        public override string ToString()
        {
            return ToHex(mValue);
        }
    }
}
