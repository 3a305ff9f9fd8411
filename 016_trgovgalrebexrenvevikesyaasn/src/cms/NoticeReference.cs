/*
 * Represents a notice reference made of an organization name and a list of notice numbers, both
 * required, and moves it to and from BER. Decode reads organization, then noticeNumbers, and
 * throws Asn1MissingRequiredException when either is missing. Encode writes them in reverse order
 * under an optional SEQUENCE header and returns the byte count, and Print lists the non-null
 * fields. Init clears both fields and is called by the default constructor and at the start of
 * Decode.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    public class NoticeReference : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        public DisplayText organization;
        public NoticeReference_noticeNumbers noticeNumbers;
        /// <summary>
        /// Runs once per type before first use, passing the runtime key from _etsi101733Values to
        /// the base class.
        /// </summary>
        static NoticeReference() 
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_etsi101733Values._rtkey);
        }
        public NoticeReference()
        {
            Init();
        }
        /// <summary>
        /// Stores both parts as given; Encode needs both of them to be non-null.
        /// </summary>
        public NoticeReference(DisplayText organization_, NoticeReference_noticeNumbers noticeNumbers_)
        {
            this.organization = organization_;
            this.noticeNumbers = noticeNumbers_;
        }
        public void Init()
        {
            this.organization = null;
            this.noticeNumbers = null;
        }
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, System.Int32 implicitLength)
        {
            // With explicit tagging, the outer SEQUENCE tag is matched and its length bounds the
            // content; otherwise the caller's implicitLength does.
            var implLen = explicitTagging ? Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            var _context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, implLen);
            var lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
            // organization is a DisplayText choice, so its tag is only peeked. A universal
            // UTF8String (12), VisibleString (26) or BMPString (30) is accepted, while any other
            // tag or an empty body throws.
            if (!_context.Expired())
            {
                Com.Objsys.Asn1.Runtime.Asn1Tag tag;
                tag = buffer.PeekTag();
                if (tag.Equals(0, 0, 12) || tag.Equals(0, 0, 26) || tag.Equals(0, 0, 30))
                {
                    this.organization = new DisplayText();
                    this.organization.Decode(buffer, true, lenHolder.mValue);
                }
                else
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            // noticeNumbers must follow as a universal constructed SEQUENCE.
            if (_context.MatchElemTag(0, 32, 16, lenHolder, false))
            {
                this.noticeNumbers = new NoticeReference_noticeNumbers();
                this.noticeNumbers.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
        }
        /// <summary>
        /// noticeNumbers is encoded before organization, and the SEQUENCE header is added last so
        /// that its length covers both. A null field is not checked.
        /// </summary>
        public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            var totalCount = 0;
            System.Int32 _enclen;
            _enclen = this.noticeNumbers.Encode(buffer, true);
            totalCount += _enclen;
            _enclen = this.organization.Encode(buffer, true);
            totalCount += _enclen;
            if (explicitTagging)
            {
                totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
            }
            return totalCount;
        }
        /// <summary>
        /// Prints the name, then each non-null field one level deeper, then a closing brace at the
        /// original indent.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + "");
            if (organization != null)
                organization.Print(_out, "organization", _level + 1);
            if (noticeNumbers != null)
                noticeNumbers.Print(_out, "noticeNumbers", _level + 1);
            Indent(_out, _level); _out.WriteLine("}");
        }
    } // NoticeReference
} // tr.gov.galrebex.renvevik.esya.asn.cms
