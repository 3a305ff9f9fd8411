/*
 * Represents a two-way ASN.1 CHOICE whose alternatives carry context-specific constructed tags:
 * [0] for an IssuerSerial and [1] for GeneralNames. Decode picks the alternative from the tag it
 * reads and stores it with SetElement. Encode writes the stored element and then its tag. The
 * choice id drives ElemName, Equals, GetHashCode and Print.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	/// <summary>
	/// The subject of a version 1 attribute certificate: the holder's issuer and serial, or its names.
	/// </summary>
	public class AttributeCertificateInfoV1_subject : Asn1Choice
	{
		public const byte _BASECERTIFICATEID = 1;
		public const byte _SUBJECTNAME = 2;

		static AttributeCertificateInfoV1_subject()
		{
			SetKey2(_attrcertValues._rtkey);
		}

		public AttributeCertificateInfoV1_subject()
		{
		}

		public AttributeCertificateInfoV1_subject(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_baseCertificateID(IssuerSerial value)
		{
			SetElement(_BASECERTIFICATEID, value);
		}

		public void Set_subjectName(GeneralNames value)
		{
			SetElement(_SUBJECTNAME, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _BASECERTIFICATEID:
						return "baseCertificateID";
					case _SUBJECTNAME:
						return "subjectName";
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

			// 0x80 is the context-specific class and 0x20 the constructed form. The tag and length
			// are consumed here, so the element decodes only its contents, using the length just
			// read.
			if (tag.Equals(0x80, 0x20, 0))
			{
				IssuerSerial obj = new IssuerSerial();
				obj.Decode(buffer, false, len);
				SetElement(_BASECERTIFICATEID, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 1))
			{
				GeneralNames obj = new GeneralNames();
				obj.Decode(buffer, false, len);
				SetElement(_SUBJECTNAME, obj);
				return;
			}

			// Any other tag, a universal one included, ends in Asn1InvalidChoiceOptionException.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _BASECERTIFICATEID:
					len = ((IssuerSerial)GetElement()).Encode(buffer, false);
					// The element is written without its own tag and then wrapped in [0];
					// explicitTagging plays no part.
					len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
					return len;
				case _SUBJECTNAME:
					len = ((GeneralNames)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
					return len;
				default:
					// Thrown when choiceID is neither 1 nor 2.
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			AttributeCertificateInfoV1_subject other = obj as AttributeCertificateInfoV1_subject;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// With subjectName chosen and no element, this gives 31 * 2 = 62.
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
