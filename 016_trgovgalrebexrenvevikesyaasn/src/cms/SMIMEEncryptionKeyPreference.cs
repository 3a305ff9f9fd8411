/*
 * Represents a CHOICE among three alternatives, each carried under its own context-specific tag
 * with implicit tagging. Decode reads one tag and length, picks the alternative by tag number and
 * form, decodes it without its own universal header, and stores it under the matching choice id.
 * Encode does the reverse: it dispatches on the stored choice id, encodes the element without its
 * own header and puts the context tag in front. ElemName maps the choice id to the field name that
 * Print uses for the nested element.
 */
using System;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	//-----------------------------------------
	// SMIMEEncryptionKeyPreference Type
	//-----------------------------------------
	public partial class SMIMEEncryptionKeyPreference : Asn1Choice {

		/// <summary>
		/// Choice ids stored by SetElement and read back through choiceID; they are separate from
		/// the wire tag numbers, which are 0, 1 and 2.
		/// </summary>
		public const byte _ISSUERANDSERIALNUMBER                      = (byte)1;
		public const byte _RECEIPENTKEYID                      = (byte)2;
		public const byte _SUBJECTALTKEYIDENTIFIER                     = (byte)3;

		static SMIMEEncryptionKeyPreference()
        {
			SetKey2(_cmsValues._rtkey);
        }
		public SMIMEEncryptionKeyPreference ()
		{
		}

		/// <summary>
		/// choiceId_ should be one of the three constants; any other id makes Encode throw an
		/// invalid-option error.
		/// </summary>
		public SMIMEEncryptionKeyPreference (byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public override string ElemName
		{
			get
			{
				// Any id other than the three constants yields "<unknown>".
				switch (choiceID)
				{
					case _ISSUERANDSERIALNUMBER:
						return "issuerAndSerialNumber";
					case _RECEIPENTKEYID:
						return "receipentKeyId";
					case _SUBJECTALTKEYIDENTIFIER:
						return "subjectAltKeyIdentifier";
					default:
						return "<unknown>";
				 }
			}
		}



		// value and get/set methods for issuerAndSerialNumber component
		public void Set_issuerAndSerialNumber (IssuerAndSerialNumber value)
		{
		 	SetElement(_ISSUERANDSERIALNUMBER, value);
		}

		// value and get/set methods for receipentKeyId component
		public void Set_receipentKeyId (RecipientKeyIdentifier value)
		{
		 	SetElement(_RECEIPENTKEYID, value);
		}

		// value and get/set methods for subjectAltKeyIdentifier component
		public void Set_subjectAltKeyIdentifier (Asn1OctetString value)
		{
		 	SetElement(_SUBJECTALTKEYIDENTIFIER, value);
		}

		public override void  Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag tag = new Asn1Tag();


			buffer.Mark ();
			// Reads the outer header only once; because tagging is implicit, that header belongs
			// to the chosen alternative itself, and its length is passed down as the implicit
			// length.
			int len = buffer.DecodeTagAndLength (tag);

			// [0] constructed (A0 on the wire) selects issuer-and-serial; the length may be
			// indefinite.
			if (tag.Equals (Asn1Tag.CONTEXT_CLASS, Asn1Tag.CONS, 0))
			{
				IssuerAndSerialNumber issuerAndSerialNumber = new IssuerAndSerialNumber();
				issuerAndSerialNumber.Decode(buffer,false, len);
				SetElement(_ISSUERANDSERIALNUMBER, issuerAndSerialNumber);
				// Indefinite length means the alternative's content is closed by an
				// end-of-contents marker, which this method must consume itself.
				if (len == Asn1Const.UNKNOWN_LENGTH)
				    MatchTag(buffer, Asn1Tag.EOC);
				return;
            }

			if (tag.Equals (Asn1Tag.CONTEXT_CLASS, Asn1Tag.CONS, 1))
			{
				RecipientKeyIdentifier receipentKeyId = new RecipientKeyIdentifier();
				receipentKeyId.Decode(buffer,false, len);
				SetElement(_RECEIPENTKEYID, receipentKeyId);
				if (len == Asn1Const.UNKNOWN_LENGTH)
				    MatchTag(buffer, Asn1Tag.EOC);
				return;
            }

			// [2] must be primitive, so neither indefinite length nor an end-of-contents marker
			// can occur here.
			if (tag.Equals (Asn1Tag.CONTEXT_CLASS, Asn1Tag.PRIM, 2))
			{
				Asn1OctetString subjectAltKeyIdentifier = new Asn1OctetString();
				subjectAltKeyIdentifier.Decode(buffer,false,len);
				SetElement(_SUBJECTALTKEYIDENTIFIER, subjectAltKeyIdentifier);
				return;
            }

			// Any other tag is rejected, including a right number with the wrong form, such as a
			// constructed [2].
			throw new Asn1InvalidChoiceOptionException (buffer, tag);

		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			switch (choiceID)
			{
				case _ISSUERANDSERIALNUMBER:
					
					// Passing false omits the inner type's own header, and the [0] header written
					// next replaces it; e.g. 40 content bytes give A0 28, and 42 is returned.
					encodedLen = ((IssuerAndSerialNumber)GetElement()).Encode(buffer, false); 
					encodedLen += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_CLASS, Asn1Tag.CONS, 0, encodedLen); 
					totalEncodedLen += encodedLen;
					break; 

				case _RECEIPENTKEYID:
					
					encodedLen = ((RecipientKeyIdentifier)GetElement()).Encode(buffer, false); 
					encodedLen += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_CLASS, Asn1Tag.CONS, 1, encodedLen); 
					totalEncodedLen += encodedLen;
					break; 

				case _SUBJECTALTKEYIDENTIFIER:
					
					encodedLen = ((Asn1OctetString)GetElement()).Encode(buffer, false); 
					// The primitive [2] header replaces the universal OCTET STRING tag: 20
					// key-identifier bytes give 82 14, and 22 is returned.
					encodedLen += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_CLASS, Asn1Tag.PRIM, 2, encodedLen); 
					totalEncodedLen += encodedLen;
					break;
			
				default:
					throw new Asn1InvalidChoiceOptionException();
			}
			
			return totalEncodedLen;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			Indent (_out, _level);
			_out.WriteLine(_varName + ": SEQUENCE {");

			if (element != null) 
			{
				element.Print(_out, ElemName, _level + 1);
			}
			Indent (_out,_level);
			_out.WriteLine("}");
		}  // end Print

	}  // end SMIMEEncryptionKeyPreference
} // end namespace cms
