/*
 * Represents an ASN.1 CHOICE among an OCTET STRING, an OBJECT IDENTIFIER and a UTF8String, told
 * apart by their universal tags rather than context tags. Decode peeks at the tag to choose the
 * type and lets that type decode itself. Encode writes the stored element with its own universal
 * tag. The choice id drives ElemName, Equals, GetHashCode and Print.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	/// <summary>
	/// A value of IetfAttrSyntax (RFC 5755): octets, an object identifier or a UTF-8 string.
	/// </summary>
	public class IetfAttrSyntax_values_element : Asn1Choice
	{
		public const byte _OCTETS = 1;
		public const byte _OID = 2;
		public const byte _STRING = 3;

		static IetfAttrSyntax_values_element()
		{
			SetKey2(_attrcertValues._rtkey);
		}

		public IetfAttrSyntax_values_element()
		{
		}

		public IetfAttrSyntax_values_element(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_octets(Asn1OctetString value)
		{
			SetElement(_OCTETS, value);
		}

		public void Set_oid(Asn1ObjectIdentifier value)
		{
			SetElement(_OID, value);
		}

		public void Set_string(Asn1UTF8String value)
		{
			SetElement(_STRING, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _OCTETS:
						return "octets";
					case _OID:
						return "oid";
					case _STRING:
						return "string";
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

			// Universal tags 4 (OCTET STRING), 6 (OBJECT IDENTIFIER) and 12 (UTF8String) select
			// the three alternatives.
			if (tag.Equals(0, 0, 4))
			{
				// Reset rewinds to the mark so the chosen type reads its own tag again with
				// explicit tagging, unlike context-tagged choices that decode contents only.
				buffer.Reset();
				Asn1OctetString obj = new Asn1OctetString();
				obj.Decode(buffer, true, len);
				SetElement(_OCTETS, obj);
				return;
			}

			if (tag.Equals(0, 0, 6))
			{
				buffer.Reset();
				Asn1ObjectIdentifier obj = new Asn1ObjectIdentifier();
				obj.Decode(buffer, true, len);
				SetElement(_OID, obj);
				return;
			}

			if (tag.Equals(0, 0, 12))
			{
				buffer.Reset();
				Asn1UTF8String obj = new Asn1UTF8String();
				obj.Decode(buffer, true, len);
				SetElement(_STRING, obj);
				return;
			}

			// Any other tag, such as a PrintableString's, is rejected.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _OCTETS:
					// Encoded with explicit tagging, so the universal tag that Decode relies on is
					// written and no extra tag wraps it.
					len = ((Asn1OctetString)GetElement()).Encode(buffer, true);
					return len;
				case _OID:
					len = ((Asn1ObjectIdentifier)GetElement()).Encode(buffer, true);
					return len;
				case _STRING:
					len = ((Asn1UTF8String)GetElement()).Encode(buffer, true);
					return len;
				default:
					// Reached when choiceID is none of 1, 2 or 3.
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			IetfAttrSyntax_values_element other = obj as IetfAttrSyntax_values_element;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// With the string alternative chosen and no element, this gives 31 * 3 = 93.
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
