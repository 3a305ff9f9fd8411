/*
 * Holds an organization DisplayText and a list of notice numbers and converts them to and from BER
 * as a SEQUENCE of the two, untagged and in that order. Both members are required: Decode throws
 * when either is missing, and Encode calls both fields without null checks. Equals, GetHashCode
 * and Print compare, hash and print the same two fields.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	public class NoticeReference : Asn1Type
	{
		static NoticeReference() {
			SetKey2(_ImplicitValues._rtkey);
		}
		/// <summary>Create a new empty instance </summary>
		public NoticeReference() {
			Init();
		}

		/// <summary>Create a populated instance in one step </summary>
		public NoticeReference(DisplayText organization_,
							   NoticeReference_noticeNumbers noticeNumbers_) {
			this.organization = organization_;
			this.noticeNumbers = noticeNumbers_;
		}

        #region Fields

		public DisplayText organization;
		public NoticeReference_noticeNumbers noticeNumbers;

        #endregion



        #region Methods


		public void Init() {
			organization = null;
			noticeNumbers = null;
		}

		public override bool Equals(Object obj)  {
			if (this == obj)
				return true;

			if (!(obj is NoticeReference))
				return false;

			NoticeReference other = (NoticeReference) obj;
	
			if (this.organization == null) {
				if (other.organization != null) 
					return false;
			}
			else if (!this.organization.Equals(other.organization)) {
				return false;
			}
		
			if (this.noticeNumbers == null) {
				if (other.noticeNumbers != null) 
					return false;
			}
			else if (!this.noticeNumbers.Equals(other.noticeNumbers)) {
				return false;
			}

			return true;
		}
		public override int GetHashCode() {
			int result = 1;
			if (this.organization != null)
				result = 31*result + this.organization.GetHashCode();
			if (this.noticeNumbers != null)
				result = 31*result + this.noticeNumbers.GetHashCode();

			return result;
		}
        #endregion




        #region Encoding and Decoding



		/// <summary>This method decodes a NoticeReference from the provided BER buffer</summary>
		public override void Decode(Asn1BerDecodeBuffer buffer,bool explicitTagging, int implicitLength)  {
			int sectionLength = (int)(explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, sectionLength);
			IntHolder len = new IntHolder();

			// An expired context means the SEQUENCE has no content left, which is reported as a
			// missing organization.
			if (!context.Expired()) {
				Asn1Tag peekedTag = buffer.PeekTag();
				// The organization carries no context tag, so it is recognised by peeking at its
				// own tag without consuming it. Only tags with class and form 0 and a number of
				// 12, 22, 26 or 30 are accepted, and anything else is treated as missing.
				if (peekedTag.Equals(0, 0, 12) ||
					peekedTag.Equals(0, 0, 22) ||
					peekedTag.Equals(0, 0, 26) ||
					peekedTag.Equals(0, 0, 30) )
				{

					organization = new DisplayText();
					// DisplayText is decoded with explicitTagging true, so it reads the peeked tag
					// itself.
					organization.Decode(buffer, true, len.mValue);
				}
				else throw new Asn1MissingRequiredException(buffer);

			}
			else throw new Asn1MissingRequiredException(buffer);

			// The notice numbers are matched by the constructed universal tag 16, a plain
			// SEQUENCE, because no context tag sets them apart.
			if (context.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.CONSTRUCTED, 16, len, false)) {
				noticeNumbers = new NoticeReference_noticeNumbers();
				noticeNumbers.Decode(buffer, true, len.mValue);
			}
			else throw new Asn1MissingRequiredException(buffer);

		}



		/// <summary>This method encodes this NoticeReference to the provided BER buffer</summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)  {

			int totalLength = 0;
			int sectionLength;

			// Encoded first because the buffer fills from the end, which leaves organization ahead
			// of it in the output, in the order Decode expects.
			sectionLength = noticeNumbers.Encode(buffer, true);
			totalLength += sectionLength;

			sectionLength = organization.Encode(buffer, true);
			totalLength += sectionLength;

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

        #endregion



        #region Printing
		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (organization != null) {
				organization.Print(_out, "organization", _level + 1);
			}
			if (noticeNumbers != null) {
				noticeNumbers.Print(_out, "noticeNumbers", _level + 1);
			}

            Indent(_out, _level);
			_out.WriteLine("}");
		}



        #endregion
	}
}
