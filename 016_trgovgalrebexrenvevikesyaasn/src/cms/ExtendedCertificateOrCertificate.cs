/*
 * Represents a choice between a plain Certificate (choice 1) and an ExtendedCertificate carried
 * under context tag [0] (choice 2). Decode looks at the next tag to pick the branch, and Encode
 * switches on choiceID to write the matching form. ElemName gives the branch name that Print uses.
 * The chosen element is stored through the base class's SetElement and read back with GetElement.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class ExtendedCertificateOrCertificate : Asn1Choice
	{
	    static ExtendedCertificateOrCertificate()
        {
            Asn1Type.SetKey2(_cmsValues._rtkey);
        }

		public const byte _CERTIFICATE = 1;
		public const byte _EXTENDEDCERTIFICATE = 2;

		public ExtendedCertificateOrCertificate()
		{
		}

		/// <summary>
		/// choiceId_ is not checked against the element's type; a mismatch surfaces in Encode as an
		/// InvalidCastException.
		/// </summary>
		public ExtendedCertificateOrCertificate(byte choiceId_, Asn1Type element_)
		{
			SetElement((int)choiceId_, element_);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
					case 1:
						return "certificate";
					case 2:
						return "extendedCertificate";
				}
				return "<unknown>";
			}
	
	    }

		public void Set_certificate(Certificate value)
		{
			SetElement(1, (Asn1Type)value);
		}

		public void Set_extendedCertificate(ExtendedCertificate value)
		{
			SetElement(2, (Asn1Type)value);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag lastChoiceTag = new Asn1Tag();
			// Mark lets the buffer be rewound after the tag is read, for the branch whose decoder
			// reads the tag itself.
			buffer.Mark();
			int overallChoiceDataLength = buffer.DecodeTagAndLength(lastChoiceTag);
			if (lastChoiceTag.Equals(0, 32, 16))
			{
				buffer.Reset();
				Certificate certificate1 = new Certificate();
				certificate1.Decode(buffer, true, overallChoiceDataLength);
				SetElement(1, certificate1);
				return ;
			}
			else if (lastChoiceTag.Equals(128, 32, 0))
			{
				ExtendedCertificate extendedCertificate = new ExtendedCertificate();
				extendedCertificate.Decode(buffer, false, overallChoiceDataLength);
				SetElement(2, extendedCertificate);
				if (overallChoiceDataLength == -9999)
				    MatchTag(buffer, Asn1Tag.EOC);
				return ;
			}
			throw new Asn1InvalidChoiceOptionException(buffer, lastChoiceTag);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			switch (choiceID)
			{
				case 1:
					totalLength += encodedLength = ((Certificate)GetElement()).Encode(buffer, true);
					break;
				case 2:
					totalLength += encodedLength = ((ExtendedCertificate)GetElement()).Encode(buffer, false);
					// The [0] header wraps the content written just above, and its byte count is
					// added to the total.
					totalLength += encodedLength = buffer.EncodeTagAndLength(128, 32, 0, encodedLength);
					break;
				// An unset choice, or any id other than 1 or 2, cannot be encoded.
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
