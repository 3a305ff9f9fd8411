/*
 * Models a long-term validation record: a required GeneralizedTime poeDate followed by three
 * optional parts, poeValue, extraCertificates and extraRevocation. Decode fills the fields from
 * BER in that order and leaves any absent optional part null. Encode writes the set fields back
 * from last to first, wrapping the two sets in context tags, and returns the total byte count.
 * Init resets all four fields to null and is called by the default constructor and at the start of
 * Decode.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    public class LongTermValidation : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        public Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime poeDate;
        public LongTermValidation_poeValue poeValue;
        public CertificateSet extraCertificates;
        public RevocationInfoChoices extraRevocation;
        /// <summary>
        /// Runs once per type before first use, passing the runtime key from _etsi101733Values to
        /// the base class.
        /// </summary>
        static LongTermValidation() 
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
        }
        public LongTermValidation()
        {
            Init();
        }
        /// <summary>
        /// Takes all four parts as given; any optional part left null is simply omitted by Encode.
        /// </summary>
        public LongTermValidation(Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime poeDate_, LongTermValidation_poeValue poeValue_, CertificateSet extraCertificates_, RevocationInfoChoices extraRevocation_)
        {
            this.poeDate = poeDate_;
            this.poeValue = poeValue_;
            this.extraCertificates = extraCertificates_;
            this.extraRevocation = extraRevocation_;
        }
        /// <summary>
        /// Leaves the three optional parts null, so Encode writes only poeDate.
        /// </summary>
        public LongTermValidation(Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime poeDate_)
        {
            this.poeDate = poeDate_;
        }
        /// <summary>
        /// Parses the string into an Asn1GeneralizedTime, which decides which formats are accepted.
        /// </summary>
        public LongTermValidation(string poeDate_, LongTermValidation_poeValue poeValue_, CertificateSet extraCertificates_, RevocationInfoChoices extraRevocation_)
        {
            this.poeDate = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(poeDate_);
            this.poeValue = poeValue_;
            this.extraCertificates = extraCertificates_;
            this.extraRevocation = extraRevocation_;
        }
        public LongTermValidation(string poeDate_)
        {
            this.poeDate = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(poeDate_);
        }
        public void Init()
        {
            this.poeDate = null;
            this.poeValue = null;
            this.extraCertificates = null;
            this.extraRevocation = null;
        }
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, System.Int32 implicitLength)
        {
            var implLen = explicitTagging ? Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            var _context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, implLen);
            var lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
            // poeDate is required and must be a universal GeneralizedTime (tag 24); if it is
            // missing, decoding stops with Asn1MissingRequiredException.
            if (_context.MatchElemTag(0, 0, 24, lenHolder, false))
            {
                this.poeDate = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime(true);
                this.poeDate.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            // poeValue is optional: its tag is only peeked, and it is decoded only when the next
            // element is a constructed context tag [0] or [1]; otherwise the field stays null.
            if (!_context.Expired())
            {
                Com.Objsys.Asn1.Runtime.Asn1Tag tag;
                tag = buffer.PeekTag();
                if (tag.Equals(128, 32, 0) || tag.Equals(128, 32, 1))
                {
                    this.poeValue = new LongTermValidation_poeValue();
                    this.poeValue.Decode(buffer, true, lenHolder.mValue);
                }
            }
            // extraCertificates is optional under constructed context tag [0]. Its content is
            // decoded without its own outer tag, and the number of bytes consumed is recorded so
            // the length can be checked afterwards.
            if (_context.MatchElemTag(128, 32, 0, lenHolder, true))
            {
                int _inlen;
                _inlen = buffer.ByteCount;
                this.extraCertificates = new CertificateSet();
                this.extraCertificates.Decode(buffer, false, lenHolder.mValue);
                // Unless the tag length is -9999, the bytes consumed must equal it. For example, a
                // [0] of length 40 whose content decodes in 38 bytes raises
                // Asn1InvalidLengthException.
                if (buffer.ByteCount - _inlen != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            // Uses the same scheme as extraCertificates, but under constructed context tag [1].
            if (_context.MatchElemTag(128, 32, 1, lenHolder, true))
            {
                int _inlen;
                _inlen = buffer.ByteCount;
                this.extraRevocation = new RevocationInfoChoices();
                this.extraRevocation.Decode(buffer, false, lenHolder.mValue);
                if (buffer.ByteCount - _inlen != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
        }
        /// <summary>
        /// Optional parts are written only when non-null, in reverse field order. poeValue encodes
        /// its own tag, while poeDate is always written and must therefore be set. With only
        /// poeDate set, the result is its GeneralizedTime encoding plus, under explicit tagging,
        /// the SEQUENCE header.
        /// </summary>
        public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            var totalCount = 0;
            System.Int32 _enclen;
            if (this.extraRevocation != null)
            {
                _enclen = this.extraRevocation.Encode(buffer, false);
                // The context tag header is added after the content, so that its length covers
                // exactly the _enclen content bytes.
                _enclen += buffer.EncodeTagAndLength(128, 32, 1, _enclen);
                totalCount += _enclen;
            }
            if (this.extraCertificates != null)
            {
                _enclen = this.extraCertificates.Encode(buffer, false);
                _enclen += buffer.EncodeTagAndLength(128, 32, 0, _enclen);
                totalCount += _enclen;
            }
            if (this.poeValue != null)
            {
                _enclen = this.poeValue.Encode(buffer, true);
                totalCount += _enclen;
            }
            _enclen = this.poeDate.Encode(buffer, true);
            totalCount += _enclen;
            if (explicitTagging)
            {
                totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
            }
            return totalCount;
        }
        /// <summary>
        /// Prints the name, then each non-null part one level deeper, then a closing brace at the
        /// original indent.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + "");
            if (poeDate != null)
                poeDate.Print(_out, "poeDate", _level + 1);
            if (poeValue != null)
                poeValue.Print(_out, "poeValue", _level + 1);
            if (extraCertificates != null)
                extraCertificates.Print(_out, "extraCertificates", _level + 1);
            if (extraRevocation != null)
                extraRevocation.Print(_out, "extraRevocation", _level + 1);
            Indent(_out, _level); _out.WriteLine("}");
        }
    } // LongTermValidation
} // tr.gov.galrebex.renvevik.esya.asn.cms
