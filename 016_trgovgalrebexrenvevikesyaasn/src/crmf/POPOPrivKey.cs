/*
 * Holds one of five alternatives for proving possession of a private key and converts it to and
 * from BER, using implicit context tags [0] to [4]. Because the tags are implicit, each value is
 * decoded and encoded without its own universal tag. The context tag takes its place, and the
 * length read with that tag is passed straight to the inner Decode. Decode and Encode must agree
 * on the tag for each choice ID, since the tag is all that tells the alternatives apart.
 * thisMessage and dhMAC have the same value type and differ only by tag.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <summary>
	/// POPOPrivKey CHOICE of RFC 4211 (implicit tags); the content of encryptedKey (an EnvelopedData) is
	/// kept as raw octets.
	/// </summary>
	public class POPOPrivKey : Asn1Choice
	{
		/// <summary>
		/// Choice IDs run from 1 to 5 in the order of the alternatives; they are in-memory IDs, not
		/// the tag numbers, which run from 0 to 4.
		/// </summary>
		public const byte _THISMESSAGE = 1;
		public const byte _SUBSEQUENTMESSAGE = 2;
		public const byte _DHMAC = 3;
		public const byte _AGREEMAC = 4;
		public const byte _ENCRYPTEDKEY = 5;

		static POPOPrivKey()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public POPOPrivKey()
		{
		}

		public POPOPrivKey(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_thisMessage(Asn1BitString value)
		{
			SetElement(_THISMESSAGE, value);
		}

		public void Set_subsequentMessage(Asn1Integer value)
		{
			SetElement(_SUBSEQUENTMESSAGE, value);
		}

		public void Set_dhMAC(Asn1BitString value)
		{
			SetElement(_DHMAC, value);
		}

		public void Set_agreeMAC(PKMACValue value)
		{
			SetElement(_AGREEMAC, value);
		}

		public void Set_encryptedKey(Asn1OctetString value)
		{
			SetElement(_ENCRYPTEDKEY, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _THISMESSAGE:
						return "thisMessage";
					case _SUBSEQUENTMESSAGE:
						return "subsequentMessage";
					case _DHMAC:
						return "dhMAC";
					case _AGREEMAC:
						return "agreeMAC";
					case _ENCRYPTEDKEY:
						return "encryptedKey";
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
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);

			// Primitive [0]: the bit string content follows at once, with no tag of its own.
			if (tag.Equals(0x80, 0x00, 0))
			{
				Asn1BitString obj = new Asn1BitString();
				obj.Decode(buffer, false, len);
				SetElement(_THISMESSAGE, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 1))
			{
				Asn1Integer obj = new Asn1Integer();
				obj.Decode(buffer, false, len);
				SetElement(_SUBSEQUENTMESSAGE, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 2))
			{
				Asn1BitString obj = new Asn1BitString();
				obj.Decode(buffer, false, len);
				SetElement(_DHMAC, obj);
				return;
			}

			// [3] and [4] match only in constructed form, and [0] to [2] only in primitive form;
			// the same number in the other form falls through to the error below.
			if (tag.Equals(0x80, 0x20, 3))
			{
				PKMACValue obj = new PKMACValue();
				obj.Decode(buffer, false, len);
				SetElement(_AGREEMAC, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 4))
			{
				Asn1OctetString obj = new Asn1OctetString();
				obj.Decode(buffer, false, len);
				SetElement(_ENCRYPTEDKEY, obj);
				return;
			}

			// An unmatched tag means no alternative fits, and decoding fails.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _THISMESSAGE:
					// Passing false makes the value write only its content; the implicit context
					// tag and length are then put in front of it, since the buffer fills from its
					// end.
					len = ((Asn1BitString)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 0, len);
					return len;
				case _SUBSEQUENTMESSAGE:
					len = ((Asn1Integer)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 1, len);
					return len;
				case _DHMAC:
					len = ((Asn1BitString)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 2, len);
					return len;
				case _AGREEMAC:
					len = ((PKMACValue)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 3, len);
					return len;
				case _ENCRYPTEDKEY:
					len = ((Asn1OctetString)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 4, len);
					return len;
				// Any choice ID other than 1 to 5 cannot be encoded.
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			POPOPrivKey other = obj as POPOPrivKey;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Choice 5 with an element hash of 3 gives 31*5+3 = 158.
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
