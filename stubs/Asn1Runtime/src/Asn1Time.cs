// Stand-in for the Com.Objsys.Asn1.Runtime library: UTCTime and GeneralizedTime (X.680 46-47, DER per X.690 11.7-11.8).
using System;
using System.Globalization;

namespace Com.Objsys.Asn1.Runtime
{
    /// <summary>
    /// A time kept as its string; the fields are read from it on demand (an offset +hhmm/-hhmm is
    /// turned into UTC). Setting a field or calling SetTime writes the string anew, in DER form
    /// when useDER (Z, seconds always, no trailing zeros in the fraction).
    /// </summary>
    public abstract class Asn1Time : Asn1CharString
    {
        protected bool useDER;
        private string mParsed;
        private int mYear, mMonth, mDay, mHour, mMinute, mSecond;
        private string mFraction = "";
        private bool mUtc;

        protected Asn1Time(bool useDER)
        {
            this.useDER = useDER;
        }

        protected Asn1Time(string value, bool useDER) : base(value)
        {
            this.useDER = useDER;
        }

        internal abstract int YearDigits { get; }

        public int Year
        {
            get { Parse(); return mYear; }
            set { Parse(); mYear = value; Format(); }
        }

        /// <summary>
        /// Month through Second and UTC are read-only in this stub, while the library lets each of
        /// them be set.
        /// </summary>
        public int Month { get { Parse(); return mMonth; } }
        public int Day { get { Parse(); return mDay; } }
        public int Hour { get { Parse(); return mHour; } }
        public int Minute { get { Parse(); return mMinute; } }
        public int Second { get { Parse(); return mSecond; } }
        public bool UTC { get { Parse(); return mUtc; } }

        /// <summary>Digits of the fractional second.</summary>
        public string Fraction
        {
            get { Parse(); return mFraction; }
            set { Parse(); mFraction = value ?? ""; Format(); }
        }

        /// <summary>Sets the time as UTC; a Local DateTime is converted first.</summary>
        public void SetTime(DateTime time)
        {
            if (time.Kind == DateTimeKind.Local)
                time = time.ToUniversalTime();
            mYear = time.Year;
            mMonth = time.Month;
            mDay = time.Day;
            mHour = time.Hour;
            mMinute = time.Minute;
            mSecond = time.Second;
            mFraction = time.Millisecond.ToString("000", CultureInfo.InvariantCulture);
            mUtc = true;
            Format();
        }

        private void Format()
        {
            string frac = mFraction;
            if (useDER)
                frac = frac.TrimEnd('0');
            string year = YearDigits == 2 ? (((mYear % 100) + 100) % 100).ToString("00") : mYear.ToString("0000");
            string s = year + mMonth.ToString("00") + mDay.ToString("00") + mHour.ToString("00") + mMinute.ToString("00") + mSecond.ToString("00");
            if (YearDigits == 4 && frac.Length > 0)
                s += "." + frac;
            if (mUtc || useDER)
                s += "Z";
            mValue = s;
            mParsed = s;
        }

        private void Parse()
        {
            if (ReferenceEquals(mParsed, mValue))
                return;
            string s = mValue ?? "";
            try
            {
                int p = 0;
                mYear = Num(s, ref p, YearDigits);
                if (YearDigits == 2)
                    mYear += 2000;
                mMonth = Num(s, ref p, 2);
                mDay = Num(s, ref p, 2);
                mHour = Num(s, ref p, 2);
                mMinute = p < s.Length && char.IsDigit(s[p]) ? Num(s, ref p, 2) : 0;
                mSecond = p < s.Length && char.IsDigit(s[p]) ? Num(s, ref p, 2) : 0;
                mFraction = "";
                if (p < s.Length && (s[p] == '.' || s[p] == ','))
                {
                    int start = ++p;
                    while (p < s.Length && char.IsDigit(s[p]))
                        p++;
                    mFraction = s.Substring(start, p - start);
                }
                mUtc = false;
                if (p < s.Length && s[p] == 'Z')
                {
                    mUtc = true;
                    p++;
                }
                else if (p < s.Length && (s[p] == '+' || s[p] == '-'))
                {
                    int sign = s[p++] == '+' ? 1 : -1;
                    int offset = Num(s, ref p, 2) * 60 + (p < s.Length ? Num(s, ref p, 2) : 0);
                    DateTime t = new DateTime(mYear, mMonth, mDay, mHour, mMinute, mSecond).AddMinutes(-sign * offset);
                    mYear = t.Year; mMonth = t.Month; mDay = t.Day; mHour = t.Hour; mMinute = t.Minute; mSecond = t.Second;
                    mUtc = true;
                }
                if (p != s.Length)
                    throw new FormatException();
            }
            catch (Exception e) when (!(e is Asn1Exception))
            {
                throw new Asn1Exception("Invalid time value '" + s + "'", e);
            }
            mParsed = mValue;
        }

        private static int Num(string s, ref int p, int digits)
        {
            int v = int.Parse(s.Substring(p, digits), NumberStyles.None, CultureInfo.InvariantCulture);
            p += digits;
            return v;
        }
    }

    public class Asn1UTCTime : Asn1Time
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 23);

        public Asn1UTCTime() : base(true) { }
        public Asn1UTCTime(bool useDER) : base(useDER) { }
        public Asn1UTCTime(string value) : base(value, true) { }

        internal override Asn1Tag Tag { get { return _TAG; } }
        internal override int YearDigits { get { return 2; } }
    }

    public class Asn1GeneralizedTime : Asn1Time
    {
        internal static readonly Asn1Tag _TAG = new Asn1Tag(0, 0, 24);

        public Asn1GeneralizedTime() : base(true) { }
        public Asn1GeneralizedTime(bool useDER) : base(useDER) { }
        public Asn1GeneralizedTime(string value) : base(value, true) { }
        public Asn1GeneralizedTime(string value, bool useDER) : base(value, useDER) { }

        internal override Asn1Tag Tag { get { return _TAG; } }
        internal override int YearDigits { get { return 4; } }
    }
}
