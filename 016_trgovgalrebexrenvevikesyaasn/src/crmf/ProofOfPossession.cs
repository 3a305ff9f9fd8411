/*
 * Holds one of four ways to prove possession of a key and converts it to and from BER. raVerified
 * and signature use implicit context tags [0] and [1], so their values are read and written
 * without their own universal tag. keyEncipherment and keyAgreement both carry a POPOPrivKey,
 * under explicit tags [2] and [3]. The inner POPOPrivKey reads and writes its own context tag, so
 * such a value nests two tags. Because the last two alternatives share a value type, only the
 * choice ID separates them.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{
	/// <summary>
	/// ProofOfPossession CHOICE of RFC 4211 (implicit tags; [2] and [3] are explicit because POPOPrivKey
	/// is itself a CHOICE).
	/// </summary>
	public class ProofOfPossession : Asn1Choice
	{
		public const byte _RAVERIFIED = 1;
		public const byte _SIGNATURE = 2;
		public const byte _KEYENCIPHERMENT = 3;
		public const byte _KEYAGREEMENT = 4;

		static ProofOfPossession()
		{
			SetKey2(_crmfValues._rtkey);
		}

		public ProofOfPossession()
		{
		}

		public ProofOfPossession(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_raVerified(Asn1Null value)
		{
			SetElement(_RAVERIFIED, value);
		}

		public void Set_signature(POPOSigningKey value)
		{
			SetElement(_SIGNATURE, value);
		}

		public void Set_keyEncipherment(POPOPrivKey value)
		{
			SetElement(_KEYENCIPHERMENT, value);
		}

		public void Set_keyAgreement(POPOPrivKey value)
		{
			SetElement(_KEYAGREEMENT, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _RAVERIFIED:
						return "raVerified";
					case _SIGNATURE:
						return "signature";
					case _KEYENCIPHERMENT:
						return "keyEncipherment";
					case _KEYAGREEMENT:
						return "keyAgreement";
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

			// Primitive [0]: the NULL content is read under the implicit tag, using the length
			// taken from it.
			if (tag.Equals(0x80, 0x00, 0))
			{
				Asn1Null obj = new Asn1Null();
				obj.Decode(buffer, false, len);
				SetElement(_RAVERIFIED, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 1))
			{
				POPOSigningKey obj = new POPOSigningKey();
				obj.Decode(buffer, false, len);
				SetElement(_SIGNATURE, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 2))
			{
				POPOPrivKey obj = new POPOPrivKey();
				// Passing true makes the inner POPOPrivKey read its own tag, inside this one, to
				// pick its alternative.
				obj.Decode(buffer, true, len);
				// When len is -9999, the end-of-contents tag after the inner choice is matched
				// before the choice is stored.
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_KEYENCIPHERMENT, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 3))
			{
				POPOPrivKey obj = new POPOPrivKey();
				obj.Decode(buffer, true, len);
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_KEYAGREEMENT, obj);
				return;
			}

			// Any other tag, including [0] in constructed form, fits no alternative.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _RAVERIFIED:
					len = ((Asn1Null)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 0, len);
					return len;
				case _SIGNATURE:
					len = ((POPOSigningKey)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
					return len;
				case _KEYENCIPHERMENT:
					// The inner choice writes its own tag and length first; the [2] tag and length
					// then go in front of it, since the buffer fills from its end.
					len = ((POPOPrivKey)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 2, len);
					return len;
				case _KEYAGREEMENT:
					len = ((POPOPrivKey)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 3, len);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			ProofOfPossession other = obj as ProofOfPossession;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Choice 3 with an element hash of 4 gives 31*3+4 = 97, while choice 4 with the same
			// element gives 128, so the two POPOPrivKey alternatives hash differently.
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
