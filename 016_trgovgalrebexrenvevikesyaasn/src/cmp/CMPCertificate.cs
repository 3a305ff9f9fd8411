/*
 * Represents a three-way CHOICE and picks the alternative from the tag of the next element. Decode
 * peeks at the tag and length, rewinds, and lets the selected type read its own tag. Encode writes
 * only the held element, so the choice adds no bytes of its own. The choiceID and the element set
 * through SetElement or the typed setters stay paired, and Encode, Equals and Print rely on that
 * pairing.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.cvc;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// CMPCertificate CHOICE: an X.509 certificate, a self-descriptive card-verifiable certificate under
	/// [APPLICATION 33], or an [APPLICATION 34] certificate kept whole as an open type.
	/// </summary>
	public class CMPCertificate : Asn1Choice
	{
		public const byte _X509V3PKCERT = 1;
		public const byte _SELFDESCCVC = 2;
		public const byte _OTHER = 3;

		static CMPCertificate()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public CMPCertificate()
		{
		}

		public CMPCertificate(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public void Set_x509v3PKCert(Certificate value)
		{
			SetElement(_X509V3PKCERT, value);
		}

		public void Set_selfDescCVC(SelfDescCVC value)
		{
			SetElement(_SELFDESCCVC, value);
		}

		public void Set_other(Asn1OpenType value)
		{
			SetElement(_OTHER, value);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case _X509V3PKCERT:
						return "x509v3PKCert";
					case _SELFDESCCVC:
						return "selfDescCVC";
					case _OTHER:
						return "other";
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
			// Mark here and Reset in each branch return the buffer to the start of the tag, so the
			// chosen decoder reads the tag and length again itself.
			int len = buffer.DecodeTagAndLength(tag);

			// A universal constructed SEQUENCE selects the X.509 certificate.
			if (tag.Equals(0, 32, 16))
			{
				buffer.Reset();
				Certificate obj = new Certificate();
				obj.Decode(buffer, true, len);
				SetElement(_X509V3PKCERT, obj);
				return;
			}

			// Class 64 with form 32 is a constructed APPLICATION tag; number 33 selects
			// SelfDescCVC, and number 34 below selects an undecoded open type.
			if (tag.Equals(64, 32, 33))
			{
				buffer.Reset();
				SelfDescCVC obj = new SelfDescCVC();
				obj.Decode(buffer, true, len);
				SetElement(_SELFDESCCVC, obj);
				return;
			}

			if (tag.Equals(64, 32, 34))
			{
				buffer.Reset();
				Asn1OpenType obj = new Asn1OpenType();
				obj.Decode(buffer, true, len);
				SetElement(_OTHER, obj);
				return;
			}

			// Any other tag cannot belong to this CHOICE and stops decoding.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			switch (choiceID)
			{
				case _X509V3PKCERT:
					// The cast relies on the element having the type that the matching setter or
					// Decode stored for this choiceID.
					len = ((Certificate)GetElement()).Encode(buffer, true);
					return len;
				case _SELFDESCCVC:
					len = ((SelfDescCVC)GetElement()).Encode(buffer, true);
					return len;
				case _OTHER:
					len = ((Asn1OpenType)GetElement()).Encode(buffer, true);
					return len;
				default:
					// Reached when choiceID is none of the three constants.
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CMPCertificate other = obj as CMPCertificate;
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// For example, choiceID 2 with a null element hashes to 62.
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
