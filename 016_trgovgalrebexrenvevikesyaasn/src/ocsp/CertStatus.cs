/*
 * Holds a certificate's status as one of three alternatives, each under its own implicit
 * context-specific tag: [0] and [2] wrap an empty NULL, and [1] wraps revocation details. Decode
 * reads the tag and length itself and hands only the content to the chosen type with explicit
 * tagging off. Encode does the reverse: it writes the content, then puts the context tag in front.
 * The choice id stored through SetElement selects the branch in Encode, ElemName, Equals and
 * GetHashCode.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	/// <summary>
	/// CertStatus CHOICE of RFC 6960 (implicit tags): good, revoked with its RevokedInfo, or unknown.
	/// </summary>
	public class CertStatus : Asn1Choice
	{
		public const byte _GOOD = 1;
		public const byte _REVOKED = 2;
		public const byte _UNKNOWN = 3;

		static CertStatus()
		{
			SetKey2(_ocspValues._rtkey);
		}

		public CertStatus()
		{
		}

		public CertStatus(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_good(Asn1Null value)
		{
			SetElement(_GOOD, value);
		}

		public void Set_revoked(RevokedInfo value)
		{
			SetElement(_REVOKED, value);
		}

		public void Set_unknown(Asn1Null value)
		{
			SetElement(_UNKNOWN, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _GOOD:
						return "good";
					case _REVOKED:
						return "revoked";
					case _UNKNOWN:
						return "unknown";
					default:
						return "_UNKNOWN";
				}
			}
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// A CHOICE has no tag of its own: explicitTagging and implicitLength are not consulted,
			// and the tag read ahead here picks the alternative.
			Asn1Tag tag = new Asn1Tag();
			// There is no Reset on these paths because the context tag replaces the inner type's
			// tag. The element therefore decodes from its content onward.
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);

			// Class 0x80 is context-specific and form 0x00 is primitive. [0] means good and [2]
			// means unknown, both with a NULL body.
			if (tag.Equals(0x80, 0x00, 0))
			{
				Asn1Null obj = new Asn1Null();
				obj.Decode(buffer, false, len);
				SetElement(_GOOD, obj);
				return;
			}

			// [1] is constructed (0x20) because its body is the RevokedInfo structure.
			if (tag.Equals(0x80, 0x20, 1))
			{
				RevokedInfo obj = new RevokedInfo();
				obj.Decode(buffer, false, len);
				SetElement(_REVOKED, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 2))
			{
				Asn1Null obj = new Asn1Null();
				obj.Decode(buffer, false, len);
				SetElement(_UNKNOWN, obj);
				return;
			}

			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _GOOD:
					len = ((Asn1Null)GetElement()).Encode(buffer, false);
					// The tag goes in after the content because the buffer fills backwards. For a
					// NULL, len is 0 and the header adds 2, so good encodes as 2 bytes.
					len += buffer.EncodeTagAndLength(0x80, 0x00, 0, len);
					return len;
				case _REVOKED:
					len = ((RevokedInfo)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
					return len;
				case _UNKNOWN:
					len = ((Asn1Null)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 2, len);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CertStatus other = obj as CertStatus;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// good and unknown both hold a NULL, so the choice id is what separates their hashes.
			return 31 * choiceID + (element == null ? 0 : element.GetHashCode());
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
