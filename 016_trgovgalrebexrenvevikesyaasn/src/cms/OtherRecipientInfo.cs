/*
 * Holds an object identifier naming a recipient-info kind together with its value, kept as an
 * unparsed open type, and converts the pair to and from a BER SEQUENCE. Decode resets the fields
 * and demands the identifier first. It then takes the next whole element as the open type, and
 * throws if the SEQUENCE ends right after the identifier. Encode writes the value and then the
 * identifier into a buffer that fills from the end, and optionally adds the SEQUENCE header.
 * Equals, GetHashCode and Print treat null fields as ordinary values.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherRecipientInfo of RFC 5652.
	/// </summary>
	public class OtherRecipientInfo : Asn1Type
	{
		public Asn1ObjectIdentifier oriType;
		public Asn1OpenType oriValue;

		static OtherRecipientInfo()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherRecipientInfo()
		{
			Init();
		}

		public OtherRecipientInfo(Asn1ObjectIdentifier oriType_, Asn1OpenType oriValue_)
		{
			oriType = oriType_;
			oriValue = oriValue_;
		}

		public void Init()
		{
			oriType = null;
			oriValue = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal tag 6 (OBJECT IDENTIFIER) must open the SEQUENCE, or decoding throws.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				oriType = new Asn1ObjectIdentifier();
				oriType.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				oriValue = new Asn1OpenType();
				// Explicit tagging is set and a length of 0 is passed, so the length comes from
				// the element's own header rather than from the caller.
				oriValue.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// oriValue and oriType are dereferenced without a check, so both must be set. The result
		/// is the number of bytes this call wrote.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = oriValue.Encode(buffer, true);
			totalSize += len;

			len = oriType.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherRecipientInfo other = obj as OtherRecipientInfo;
			if (other == null)
				return false;
			if (oriType == null ? other.oriType != null : !oriType.Equals(other.oriType))
				return false;
			if (oriValue == null ? other.oriValue != null : !oriValue.Equals(other.oriValue))
				return false;
			return true;
		}

		/// <summary>
		/// Example: both fields null gives 1, and both set, hashing to a and b, gives 31 * (31 + a)
		/// + b.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (oriType != null)
				result = 31 * result + oriType.GetHashCode();
			if (oriValue != null)
				result = 31 * result + oriValue.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (oriType != null)
				oriType.Print(_out, nameof(oriType), _level + 1);
			if (oriValue != null)
				oriValue.Print(_out, nameof(oriValue), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
