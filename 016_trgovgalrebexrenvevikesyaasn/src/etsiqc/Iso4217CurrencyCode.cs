/*
 * Holds one of two currency-code alternatives, a PrintableString or an INTEGER, and moves it to
 * and from BER. Decode peeks at the next tag, rewinds, and lets the matching type read its own
 * universal tag. Encode writes the stored element with that element's own tag and adds nothing,
 * because the CHOICE has no tag of its own. The choice id stored through SetElement drives
 * ElemName, Encode, Equals and GetHashCode alike.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.etsiqc
{
	/// <summary>
	/// Iso4217CurrencyCode CHOICE of RFC 3739.
	/// </summary>
	public class Iso4217CurrencyCode : Asn1Choice
	{
		/// <summary>
		/// These are the choice ids held in choiceID. Any other value makes Encode throw and makes
		/// ElemName return "_UNKNOWN".
		/// </summary>
		public const byte _ALPHABETIC = 1;
		public const byte _NUMERIC = 2;

		static Iso4217CurrencyCode()
		{
			SetKey2(_etsiqcValues._rtkey);
		}

		public Iso4217CurrencyCode()
		{
		}

		public Iso4217CurrencyCode(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_alphabetic(Asn1PrintableString value)
		{
			SetElement(_ALPHABETIC, value);
		}

		public void Set_numeric(Asn1Integer value)
		{
			SetElement(_NUMERIC, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _ALPHABETIC:
						return "alphabetic";
					case _NUMERIC:
						return "numeric";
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

			// Class 0, primitive, id 19 is the universal PrintableString tag. Reset rewinds to the
			// Mark so the element decodes its own tag and length with explicit tagging.
			if (tag.Equals(0, 0, 19))
			{
				buffer.Reset();
				Asn1PrintableString obj = new Asn1PrintableString();
				obj.Decode(buffer, true, len);
				SetElement(_ALPHABETIC, obj);
				return;
			}

			// Universal tag 2 is INTEGER and is handled the same way.
			if (tag.Equals(0, 0, 2))
			{
				buffer.Reset();
				Asn1Integer obj = new Asn1Integer();
				obj.Decode(buffer, true, len);
				SetElement(_NUMERIC, obj);
				return;
			}

			// Every other tag is rejected here, including a constructed form of tag 19 or tag 2.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _ALPHABETIC:
					len = ((Asn1PrintableString)GetElement()).Encode(buffer, true);
					return len;
				case _NUMERIC:
					len = ((Asn1Integer)GetElement()).Encode(buffer, true);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			Iso4217CurrencyCode other = obj as Iso4217CurrencyCode;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// The choice id is mixed in so that two alternatives whose elements hash alike still
			// differ. For example, id 1 with element hash 5 gives 36, while id 2 gives 67.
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
