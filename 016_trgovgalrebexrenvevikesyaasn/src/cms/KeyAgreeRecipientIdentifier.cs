/*
 * Picks one of two recipient identifiers by the tag it meets and converts it to and from BER. A
 * universal SEQUENCE selects issuerAndSerialNumber. A context [0] constructed tag selects rKeyId,
 * which is tagged implicitly. Any other tag throws Asn1InvalidChoiceOptionException. Encode
 * follows choiceID and writes the same tags back.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// KeyAgreeRecipientIdentifier CHOICE of RFC 5652.
	/// </summary>
	public class KeyAgreeRecipientIdentifier : Asn1Choice
	{
		/// <summary>
		/// The values choiceID takes; ElemName, Encode and Equals all switch on it.
		/// </summary>
		public const byte _ISSUERANDSERIALNUMBER = 1;
		public const byte _RKEYID = 2;

		static KeyAgreeRecipientIdentifier()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public KeyAgreeRecipientIdentifier()
		{
		}

		public KeyAgreeRecipientIdentifier(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_issuerAndSerialNumber(IssuerAndSerialNumber value)
		{
			SetElement(_ISSUERANDSERIALNUMBER, value);
		}

		public void Set_rKeyId(RecipientKeyIdentifier value)
		{
			SetElement(_RKEYID, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _ISSUERANDSERIALNUMBER:
						return "issuerAndSerialNumber";
					case _RKEYID:
						return "rKeyId";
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
			// Marks the position before the tag so that the SEQUENCE branch can rewind to it.
			buffer.Mark();
			int len = buffer.DecodeTagAndLength(tag);

			if (tag.Equals(0, 32, 16))
			{
				// Rewinds to the mark, so IssuerAndSerialNumber reads its own SEQUENCE tag as an
				// explicitly tagged value.
				buffer.Reset();
				IssuerAndSerialNumber obj = new IssuerAndSerialNumber();
				obj.Decode(buffer, true, len);
				SetElement(_ISSUERANDSERIALNUMBER, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 0))
			{
				RecipientKeyIdentifier obj = new RecipientKeyIdentifier();
				// Implicit [0]: the tag is already consumed, and the inner type decodes just the
				// contents of length len.
				obj.Decode(buffer, false, len);
				SetElement(_RKEYID, obj);
				return;
			}

			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _ISSUERANDSERIALNUMBER:
					// No extra tag is written; the value's own SEQUENCE tag identifies the choice.
					len = ((IssuerAndSerialNumber)GetElement()).Encode(buffer, true);
					return len;
				case _RKEYID:
					len = ((RecipientKeyIdentifier)GetElement()).Encode(buffer, false);
					// Adds [0] over the tagless content, mirroring the implicit decode.
					len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
					return len;
				default:
					// Raised when choiceID was never set or holds a value outside the two
					// constants.
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			KeyAgreeRecipientIdentifier other = obj as KeyAgreeRecipientIdentifier;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Choice 2 with an element hash of 10 gives 31*2+10 = 72; a null element counts as 0.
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
