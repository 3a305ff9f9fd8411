/*
 * Represents the RFC 5280 GeneralName CHOICE, holding one alternative at a time through the
 * SetElement and GetElement methods of Asn1Choice. Decode reads the next tag and length, then
 * picks the alternative from the context tag, [0] to [8]. Encode reverses this, writing the
 * alternative and then its context tag. Every alternative except directoryName is implicitly
 * tagged, so the inner type's own tag is replaced. The choice id, which is one above the tag
 * number, drives ElemName, Encode, Equals, GetHashCode and Print.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// GeneralName CHOICE of RFC 5280 (implicitly tagged module). directoryName is explicitly tagged
	/// because Name is itself a CHOICE.
	/// </summary>
	public class GeneralName : Asn1Choice
	{
		/// <summary>
		/// Choice ids start at 1, one above the context tag number of each alternative. For
		/// example, dNSName is carried under tag [2] and stored with id 3.
		/// </summary>
		public const byte _OTHERNAME = 1;
		public const byte _RFC822NAME = 2;
		public const byte _DNSNAME = 3;
		public const byte _X400ADDRESS = 4;
		public const byte _DIRECTORYNAME = 5;
		public const byte _EDIPARTYNAME = 6;
		public const byte _UNIFORMRESOURCEIDENTIFIER = 7;
		public const byte _IPADDRESS = 8;
		public const byte _REGISTEREDID = 9;

		static GeneralName()
		{
			SetKey2(_ImplicitValues._rtkey);
		}

		public GeneralName()
		{
		}

		/// <summary>
		/// Encode throws for any choiceId_ outside these nine constants.
		/// </summary>
		public GeneralName(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		/// <summary>
		/// Each setter replaces whichever alternative was held before.
		/// </summary>
		public void Set_otherName(AnotherName value)
		{
			SetElement(_OTHERNAME, value);
		}

		public void Set_rfc822Name(Asn1IA5String value)
		{
			SetElement(_RFC822NAME, value);
		}

		public void Set_dNSName(Asn1IA5String value)
		{
			SetElement(_DNSNAME, value);
		}

		public void Set_x400Address(ORAddress value)
		{
			SetElement(_X400ADDRESS, value);
		}

		public void Set_directoryName(Name value)
		{
			SetElement(_DIRECTORYNAME, value);
		}

		public void Set_ediPartyName(EDIPartyName value)
		{
			SetElement(_EDIPARTYNAME, value);
		}

		public void Set_uniformResourceIdentifier(Asn1IA5String value)
		{
			SetElement(_UNIFORMRESOURCEIDENTIFIER, value);
		}

		public void Set_iPAddress(Asn1OctetString value)
		{
			SetElement(_IPADDRESS, value);
		}

		public void Set_registeredID(Asn1ObjectIdentifier value)
		{
			SetElement(_REGISTEREDID, value);
		}

		public override string ElemName
		{
			get
			{
				// Any choice id outside 1 to 9 yields "_UNKNOWN".
				switch (choiceID)
				{
					case _OTHERNAME:
						return "otherName";
					case _RFC822NAME:
						return "rfc822Name";
					case _DNSNAME:
						return "dNSName";
					case _X400ADDRESS:
						return "x400Address";
					case _DIRECTORYNAME:
						return "directoryName";
					case _EDIPARTYNAME:
						return "ediPartyName";
					case _UNIFORMRESOURCEIDENTIFIER:
						return "uniformResourceIdentifier";
					case _IPADDRESS:
						return "iPAddress";
					case _REGISTEREDID:
						return "registeredID";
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

			// Implicit alternatives are decoded with explicitTagging false and the wrapper's
			// length, because their own tag is absent. Structured alternatives are matched with
			// the constructed bit 0x20, and strings, octets and OIDs with the primitive form 0x00.
			if (tag.Equals(0x80, 0x20, 0))
			{
				AnotherName obj = new AnotherName();
				obj.Decode(buffer, false, len);
				SetElement(_OTHERNAME, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 1))
			{
				Asn1IA5String obj = new Asn1IA5String();
				obj.Decode(buffer, false, len);
				SetElement(_RFC822NAME, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 2))
			{
				Asn1IA5String obj = new Asn1IA5String();
				obj.Decode(buffer, false, len);
				SetElement(_DNSNAME, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 3))
			{
				ORAddress obj = new ORAddress();
				obj.Decode(buffer, false, len);
				SetElement(_X400ADDRESS, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 4))
			{
				// Name keeps its own tag inside the [4] wrapper, so it decodes with
				// explicitTagging true. When the wrapper length is -9999, the wrapper's
				// end-of-contents octets are read afterwards.
				Name obj = new Name();
				obj.Decode(buffer, true, len);
				if (len == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
				SetElement(_DIRECTORYNAME, obj);
				return;
			}

			if (tag.Equals(0x80, 0x20, 5))
			{
				EDIPartyName obj = new EDIPartyName();
				obj.Decode(buffer, false, len);
				SetElement(_EDIPARTYNAME, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 6))
			{
				Asn1IA5String obj = new Asn1IA5String();
				obj.Decode(buffer, false, len);
				SetElement(_UNIFORMRESOURCEIDENTIFIER, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 7))
			{
				Asn1OctetString obj = new Asn1OctetString();
				obj.Decode(buffer, false, len);
				SetElement(_IPADDRESS, obj);
				return;
			}

			if (tag.Equals(0x80, 0x00, 8))
			{
				Asn1ObjectIdentifier obj = new Asn1ObjectIdentifier();
				obj.Decode(buffer, false, len);
				SetElement(_REGISTEREDID, obj);
				return;
			}

			// A tag matching none of the nine alternatives ends decoding here.
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len;
			// explicitTagging is ignored, because every alternative always writes its context tag.
			// A choice id outside 1 to 9 throws.
			switch (choiceID)
			{
				case _OTHERNAME:
					len = ((AnotherName)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
					return len;
				case _RFC822NAME:
					len = ((Asn1IA5String)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 1, len);
					return len;
				case _DNSNAME:
					len = ((Asn1IA5String)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 2, len);
					return len;
				case _X400ADDRESS:
					len = ((ORAddress)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 3, len);
					return len;
				case _DIRECTORYNAME:
					// Name is written with its own tag, and [4] is then wrapped around it,
					// mirroring Decode.
					len = ((Name)GetElement()).Encode(buffer, true);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 4, len);
					return len;
				case _EDIPARTYNAME:
					len = ((EDIPartyName)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x20, 5, len);
					return len;
				case _UNIFORMRESOURCEIDENTIFIER:
					len = ((Asn1IA5String)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 6, len);
					return len;
				case _IPADDRESS:
					len = ((Asn1OctetString)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 7, len);
					return len;
				case _REGISTEREDID:
					len = ((Asn1ObjectIdentifier)GetElement()).Encode(buffer, false);
					len += buffer.EncodeTagAndLength(0x80, 0x00, 8, len);
					return len;
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			GeneralName other = obj as GeneralName;
			// The alternative must match as well as the value. The same IA5String held as
			// rfc822Name and as dNSName therefore compares unequal.
			if (other == null || choiceID != other.choiceID)
				return false;
			return element == null ? other.element == null : element.Equals(other.element);
		}

		public override int GetHashCode()
		{
			// For example, dNSName (id 3) with element hash 10 gives 31*3+10 = 103. With no
			// element set, the hash is 31*choiceID.
			return 31 * choiceID + (element == null ? 0 : element.GetHashCode());
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			// The nested element is labelled with its alternative name from ElemName, not with a
			// field name.
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
