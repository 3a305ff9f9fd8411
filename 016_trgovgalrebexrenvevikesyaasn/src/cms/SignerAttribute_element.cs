/*
 * Holds one of two alternatives, claimed attributes or certified attributes, and converts it to
 * and from BER. The choice ID, set through SetElement or one of the two setters, decides which
 * alternative Encode writes. Decode goes the other way: it reads the next tag and picks the
 * alternative from its number. Both alternatives sit under explicit context-specific constructed
 * tags, [0] and [1], so the inner value keeps its own tag inside.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// An element of SignerAttribute (RFC 5126): claimed attributes or an attribute certificate.
	/// </summary>
	public class SignerAttribute_element : Asn1Choice
	{
		public const byte _CLAIMEDATTRIBUTES = 1;
		public const byte _CERTIFIEDATTRIBUTES = 2;

		static SignerAttribute_element()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public SignerAttribute_element()
		{
		}

		public SignerAttribute_element(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_claimedAttributes(ClaimedAttributes value)
		{
			SetElement(_CLAIMEDATTRIBUTES, value);
		}

		public void Set_certifiedAttributes(CertifiedAttributes value)
		{
			SetElement(_CERTIFIEDATTRIBUTES, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _CLAIMEDATTRIBUTES:
						return "claimedAttributes";
					case _CERTIFIEDATTRIBUTES:
						return "certifiedAttributes";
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

			// Context-specific constructed [0]: the inner value is decoded with its own tag,
			// inside the len octets.
			if (tag.Equals(0x80, 0x20, 0))
			{
				ClaimedAttributes obj = new ClaimedAttributes();
				obj.Decode(buffer, true, len);
				// When len came back as -9999, the end-of-contents tag after the inner value is
				// matched before the choice is stored.
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_CLAIMEDATTRIBUTES, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 1))
			{
				CertifiedAttributes obj = new CertifiedAttributes();
				obj.Decode(buffer, true, len);
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_CERTIFIEDATTRIBUTES, obj);
				return;
			}

			// Any other tag leaves no alternative to pick, and decoding fails.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _CLAIMEDATTRIBUTES:
					// The inner value is written first and the outer tag and length are put in
					// front of it, because the buffer fills from its end; the returned length
					// counts both.
					len = ((ClaimedAttributes)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
					return len;
				case _CERTIFIEDATTRIBUTES:
					len = ((CertifiedAttributes)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			SignerAttribute_element other = obj as SignerAttribute_element;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Choice 2 with an element hash of 10 gives 31*2+10 = 72; an unset element counts as
			// 0.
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
