/*
 * Identifies a key-encryption key by a required octet-string identifier, plus an optional
 * GeneralizedTime and an optional OtherKeyAttribute, and converts it to and from BER. Decode takes
 * each optional element only if the next tag matches it, so missing ones stay null. Encode skips
 * null optional fields but requires keyIdentifier. The constructors accept either runtime wrapper
 * objects or raw bytes and a time string.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class KEKIdentifier : Asn1Type
	{
	    static KEKIdentifier()
	    {
	        SetKey2(_cmsValues._rtkey);
	    }

		public Asn1OctetString keyIdentifier;
		public Asn1GeneralizedTime date;
		public OtherKeyAttribute other;

		public KEKIdentifier()
		{
			Init();
		}

		public KEKIdentifier(Asn1OctetString keyIdentifier_, Asn1GeneralizedTime date_, OtherKeyAttribute other_)
		{
			keyIdentifier = keyIdentifier_;
			date = date_;
			other = other_;
		}

		/// <summary>
		/// date and other keep their default null here, so they are left out when encoded.
		/// </summary>
		public KEKIdentifier(Asn1OctetString keyIdentifier_)
		{
			keyIdentifier = keyIdentifier_;
		}

		public KEKIdentifier(byte[] keyIdentifier_, string date_, OtherKeyAttribute other_)
		{
			keyIdentifier = new Asn1OctetString(keyIdentifier_);
			date = new Asn1GeneralizedTime(date_);
			other = other_;
		}

		public KEKIdentifier(byte[] keyIdentifier_)
		{
			keyIdentifier = new Asn1OctetString(keyIdentifier_);
		}

		public void Init()
		{
			keyIdentifier = null;
			date = null;
			other = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int sequenceSetLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext container = new Asn1BerDecodeContext(buffer, sequenceSetLength);
			IntHolder containerDataLength = new IntHolder();
			if (container.MatchElemTag(0, 0, 4, containerDataLength, false))
			{
				keyIdentifier = new Asn1OctetString();
				keyIdentifier.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// Tag (0, 0, 24) is the universal GeneralizedTime tag. If it does not match, the field
			// stays null and decoding goes on to the next element.
			if (container.MatchElemTag(0, 0, 24, containerDataLength, false))
			{
				date = new Asn1GeneralizedTime(false);
				date.Decode(buffer, true, containerDataLength.mValue);
			}
			// other is recognised only by the SEQUENCE tag (0, 32, 16).
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				other = new OtherKeyAttribute();
				other.Decode(buffer, true, containerDataLength.mValue);
			}
			if (explicitTagging && (sequenceSetLength == -9999))
			    MatchTag(buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// Optional fields are written first because the buffer fills from the end, which places
		/// them after keyIdentifier in the output. A null keyIdentifier throws
		/// NullReferenceException.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			if (other != null)
				totalLength += encodedLength = other.Encode(buffer, true);
			if (date != null)
				totalLength += encodedLength = date.Encode(buffer, true);
			totalLength += encodedLength = keyIdentifier.Encode(buffer, true);
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (keyIdentifier != null)
				keyIdentifier.Print(_out, "keyIdentifier", _level + 1);
			if (date != null)
				date.Print(_out, "date", _level + 1);
			if (other != null)
				other.Print(_out, "other", _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
