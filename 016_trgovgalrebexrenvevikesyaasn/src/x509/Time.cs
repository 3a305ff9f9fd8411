/*
 * Represents a choice between a UTC time and a generalized time. Decode peeks at the next tag,
 * rewinds, and lets the matching alternative read its own tag and value. Encode writes only the
 * chosen alternative, with no wrapper, and throws for any other choice id.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Time CHOICE of RFC 5280: UTCTime or GeneralizedTime, each read with its own universal tag.
	/// </summary>
	public class Time : Asn1Choice
	{
		/// <summary>
		/// Choice ids passed to SetElement; ElemName and Encode switch on them, and Equals compares
		/// them.
		/// </summary>
		public const byte _UTCTIME = 1;
		public const byte _GENERALTIME = 2;

		static Time()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public Time()
		{
		}

		/// <summary>
		/// The element must be of the type the id names, because Encode casts by id.
		/// </summary>
		public Time(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_utcTime(Asn1UTCTime value)
		{
			SetElement(_UTCTIME, value);
		}

		public void Set_generalTime(Asn1GeneralizedTime value)
		{
			SetElement(_GENERALTIME, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _UTCTIME:
						return "utcTime";
					case _GENERALTIME:
						return "generalTime";
					default:
						// Any id other than the two constants prints under this name.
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

			// Universal tag 23 is UTCTime; Reset rewinds to the Mark so the alternative decodes
			// its own tag with explicit tagging.
			if (tag.Equals(0, 0, 23))
			{
				buffer.Reset();
				Asn1UTCTime obj = new Asn1UTCTime();
				obj.Decode(buffer, true, len);
				SetElement(_UTCTIME, obj);
				return;
			}

			// Universal tag 24 is GeneralizedTime, handled the same way.
			if (tag.Equals(0, 0, 24))
			{
				buffer.Reset();
				Asn1GeneralizedTime obj = new Asn1GeneralizedTime();
				obj.Decode(buffer, true, len);
				SetElement(_GENERALTIME, obj);
				return;
			}

			// Any other tag is rejected, and the exception is given the tag that was read.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _UTCTIME:
					len = ((Asn1UTCTime)GetElement()).Encode(buffer, true);
					return len;
				case _GENERALTIME:
					len = ((Asn1GeneralizedTime)GetElement()).Encode(buffer, true);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			Time other = obj as Time;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// Example: choice id 1 with a null element hashes to 31 * 1 + 0 = 31.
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
