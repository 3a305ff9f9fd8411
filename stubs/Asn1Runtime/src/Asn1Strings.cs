// Stand-in for the Com.Objsys.Asn1.Runtime library: the character-string types (X.690 8.23; UTF-8, UTF-16BE, UTF-32BE or 8-bit).
using System.Text;

namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>Shared base of the character-string types: the value and its length in characters.</summary>
    public abstract class Asn1CharString : Asn1Type
    {
        /// <summary>
        /// Decode and Encode convert between mValue and the contents octets through CharEncoding,
        /// which is the 8-bit Latin1 unless a subclass overrides it, and a null mValue is written
        /// as no octets. Equals needs the same tag number as well as equal text, so an IA5String
        /// and a PrintableString holding the same text differ, while GetHashCode looks only at the
        /// text.
        /// </summary>
        internal static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public string mValue;

        protected Asn1CharString()
        {
        }

        protected Asn1CharString(string value)
        {
            mValue = value;
        }

        internal abstract Asn1Tag Tag { get; }

        internal virtual Encoding CharEncoding
        {
            get { return Latin1; }
        }

        public int Length
        {
            get { return mValue == null ? 0 : mValue.Length; }
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            mValue = CharEncoding.GetString(buffer.ReadContents(explicitTagging, Tag, implicitLength));
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            return EncodeContents(buffer, explicitTagging, Tag, CharEncoding.GetBytes(mValue ?? ""));
        }

        public override bool Equals(object obj)
        {
            Asn1CharString other = obj as Asn1CharString;
            return other != null && other.Tag.IdCode == Tag.IdCode && other.mValue == mValue;
        }

        public override int GetHashCode()
        {
            return mValue == null ? 0 : mValue.GetHashCode();
        }

        public override string ToString()
        {
            return mValue;
        }
    }

    public class Asn1UTF8String : Asn1CharString
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 12);
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        public Asn1UTF8String() { }
        public Asn1UTF8String(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
        internal override Encoding CharEncoding { get { return Utf8; } }
    }

    public class Asn1NumericString : Asn1CharString
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 18);
        public Asn1NumericString() { }
        public Asn1NumericString(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1PrintableString : Asn1CharString
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 19);
        public Asn1PrintableString() { }
        public Asn1PrintableString(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1T61String : Asn1CharString
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 20);
        public Asn1T61String() { }
        public Asn1T61String(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1IA5String : Asn1CharString
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 22);
        public Asn1IA5String() { }
        public Asn1IA5String(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1VisibleString : Asn1CharString
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 26);
        public Asn1VisibleString() { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1GeneralString : Asn1CharString
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 27);
        public Asn1GeneralString() { }
        public Asn1GeneralString(string value) : base(value) { }
        internal override Asn1Tag Tag { get { return _TAG; } }
    }

    public class Asn1UniversalString : Asn1CharString
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 28);
        private static readonly Encoding Utf32BE = new UTF32Encoding(true, false);
        public Asn1UniversalString() { }
        internal override Asn1Tag Tag { get { return _TAG; } }
        internal override Encoding CharEncoding { get { return Utf32BE; } }
    }

    public class Asn1BMPString : Asn1CharString
    {
        public static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 30);
        private static readonly Encoding Utf16BE = new UnicodeEncoding(true, false);
        public Asn1BMPString() { }
        internal override Asn1Tag Tag { get { return _TAG; } }
        internal override Encoding CharEncoding { get { return Utf16BE; } }
    }
}
