/*
 * Holds a proof-of-existence value and converts it to and from BER. A context [0] constructed tag
 * wraps a ContentInfo time stamp, and [1] wraps an EvidenceRecord, both explicitly tagged. Decode
 * consumes the outer context tag and hands the inner encoding to the chosen type. Encode writes
 * the chosen value and then puts the matching context tag around it.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// The proof-of-existence value of a long-term-validation attribute: a time-stamp token or an
	/// evidence record, under explicit [0] and [1].
	/// </summary>
	public class LongTermValidation_poeValue : Asn1Choice
	{
		/// <summary>
		/// The values choiceID takes; they map to context tags [0] and [1].
		/// </summary>
		public const byte _TIMESTAMP = 1;
		public const byte _EVIDENCERECORD = 2;

		static LongTermValidation_poeValue()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public LongTermValidation_poeValue()
		{
		}

		public LongTermValidation_poeValue(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_timeStamp(ContentInfo value)
		{
			SetElement(_TIMESTAMP, value);
		}

		public void Set_evidenceRecord(EvidenceRecord value)
		{
			SetElement(_EVIDENCERECORD, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _TIMESTAMP:
						return "timeStamp";
					case _EVIDENCERECORD:
						return "evidenceRecord";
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
			// The context tag and its length are consumed here; the chosen type then reads its own
			// inner tag.
			int len = buffer.DecodeTagAndLength(tag);

			if (tag.Equals(0x80, 0x20, 0))
			{
				ContentInfo obj = new ContentInfo();
				// Explicit tagging means ContentInfo matches its own tag inside the [0] wrapper.
				obj.Decode(buffer, true, len);
				// A length of -9999 makes the decoder also consume an end-of-contents tag after
				// the value.
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_TIMESTAMP, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 1))
			{
				EvidenceRecord obj = new EvidenceRecord();
				// Same explicit handling for [1] as for [0].
				obj.Decode(buffer, true, len);
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_EVIDENCERECORD, obj);
				return;
			}

			// Any tag other than constructed context [0] or [1] is rejected.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _TIMESTAMP:
					len = ((ContentInfo)GetElement()).Encode(buffer, true);
					// The inner ContentInfo is encoded with its own tag and then wrapped in [0].
					len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
					return len;
				case _EVIDENCERECORD:
					len = ((EvidenceRecord)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
					return len;
				default:
					// Raised when choiceID is unset or holds a value other than the two constants.
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			LongTermValidation_poeValue other = obj as LongTermValidation_poeValue;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// For choice 1 with an element hash of 5, the result is 31*1+5 = 36.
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
