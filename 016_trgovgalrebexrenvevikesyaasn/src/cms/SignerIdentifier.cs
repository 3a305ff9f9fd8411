/*
 * Holds a BER CHOICE with two alternatives: an IssuerAndSerialNumber, or an octet string under an
 * implicit context-specific [0] tag. choiceID records which alternative is set. Decode looks at
 * the leading tag to pick the alternative, and Encode picks it from choiceID. Print writes the
 * chosen element under the name that ElemName returns for the current choiceID.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;


	public class SignerIdentifier : Asn1Choice
	{
		// class is derived from the Asn1Choice type

		public const byte _ISSUERANDSERIALNUMBER = 1;

		public SignerIdentifier()
		{
		}


		public SignerIdentifier(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}


		static SignerIdentifier()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}


		public override string ElemName
		{
			
			get
			{
				// Any choiceID other than the two alternatives, including the value left by the
				// parameterless constructor, falls through to the default name.
				switch ( choiceID )
				{
					case _ISSUERANDSERIALNUMBER :
						return ja.jd.Gm();
					case _SUBJECTKEYIDENTIFIER :
						return ja.jd.GU();
					default :
						break;
				}
				return ja.jd.D();
			}
			
		}

		public const byte _SUBJECTKEYIDENTIFIER = 2;

		public void Set_issuerAndSerialNumber(IssuerAndSerialNumber value)
		{
			SetElement(_ISSUERANDSERIALNUMBER, value);
		}


		public void Set_subjectKeyIdentifier(Asn1OctetString value)
		{
			SetElement(_SUBJECTKEYIDENTIFIER, value);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag tag = new Asn1Tag();

			// Save the decode buffer position.

			buffer.Mark();

			int len = buffer.DecodeTagAndLength(tag);
			// A universal constructed tag 16 (SEQUENCE) selects IssuerAndSerialNumber. The buffer
			// is reset to the mark so the nested explicit decode reads that SEQUENCE tag again
			// itself.
			if (tag.Equals((short) 0, (short) 32, 16))
			{
				// Reset dec pointer to start of CHOICE

				buffer.Reset();


				IssuerAndSerialNumber issuerAndSerialNumber = new IssuerAndSerialNumber();
				issuerAndSerialNumber.Decode(buffer, true, len);
				SetElement(_ISSUERANDSERIALNUMBER, issuerAndSerialNumber);
			}
			else
			{
				// The consumed [0] tag stands in for the octet string's own tag, so only the len
				// content bytes are decoded, with explicit tagging off.
				if (tag.Equals((short) 128, (short) 0, 0))
				{
					Asn1OctetString subjectKeyIdentifier = new Asn1OctetString();
					((Asn1Type) subjectKeyIdentifier).Decode(buffer, false, len);
					SetElement(_SUBJECTKEYIDENTIFIER, subjectKeyIdentifier);
				}
				else
				{
					throw new Asn1InvalidChoiceOptionException(buffer, tag);
				}
			}
		}


		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int len;

			switch (choiceID)
			{
				case _ISSUERANDSERIALNUMBER:
				{
								
					len = ((IssuerAndSerialNumber) GetElement()).Encode(buffer, true);
					totalEncodedLen += len;
										
					break;
				}
				case _SUBJECTKEYIDENTIFIER:
				{
								
					// The octet string content is written without its universal tag, and the [0]
					// tag and length are written after it because the buffer fills from the end.
					// For example, 20 content bytes plus a 2-byte header return 22.
					len = ((Asn1Type) ((Asn1OctetString) GetElement())).Encode(buffer, false);
					len += buffer.EncodeTagAndLength((short) 128, (short) 0, 0, len);
					totalEncodedLen += len;
										
					break;
				}
				default:
				{
					throw new Asn1InvalidChoiceOptionException();
				}
			}
			return totalEncodedLen;
		}
		// encode


		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);

			_out.WriteLine(_varName + " ::= {");

			// Print now the chosen element of the CHOICE.

			if (element != null)
			{
				element.Print(_out, ElemName, _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
