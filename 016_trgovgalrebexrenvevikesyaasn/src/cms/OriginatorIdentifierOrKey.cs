/*
 * Represents a CHOICE among three ways to name an originator: issuer and serial number, a subject
 * key identifier, or an originator public key. The chosen alternative is kept by the Asn1Choice
 * base as choiceID and element, set through SetElement by the constructor, the Set_ methods or
 * Decode. Decode picks the alternative from the first tag it reads. Encode switches on choiceID
 * and, for the two tagged alternatives, writes the context tag around the content itself. Print
 * labels the element with ElemName.
 */
using System;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OriginatorIdentifierOrKey : Asn1Choice
	{
		/// <summary>
		/// Choice identifiers stored in choiceID. Encode and ElemName switch on these values, so
		/// they must stay in step with Decode.
		/// </summary>
		public const byte _ISSUERANDSERIALNUMBER = 1;
		public const byte _SUBJECTKEYIDENTIFIER = 2;
		public const byte _ORIGINATORKEY = 3;
		
		static OriginatorIdentifierOrKey()
		{
			SetKey2(_cmsValues._rtkey);
		}
		
		public OriginatorIdentifierOrKey()
			: base()
		{
		}

		public OriginatorIdentifierOrKey(byte choiceId_, Asn1Type element_)
		{
			SetElement(choiceId_, element_);
		}

		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
				
					case _ISSUERANDSERIALNUMBER: 
						return "issuerAndSerialNumber";
					
					case _SUBJECTKEYIDENTIFIER: 
						return "subjectKeyIdentifier";
					
					case _ORIGINATORKEY: 
						return "originatorKey";
					
					default: 
						// An unset or unknown choice has an empty name.
						return "";
				
				}
			}
			
		}
		
		public void  Set_issuerAndSerialNumber(IssuerAndSerialNumber value)
		{
			SetElement(_ISSUERANDSERIALNUMBER, value);
		}
		
		public void  Set_subjectKeyIdentifier(Asn1OctetString value)
		{
			SetElement(_SUBJECTKEYIDENTIFIER, value);
		}
		
		public void  Set_originatorKey(OriginatorPublicKey value)
		{
			SetElement(_ORIGINATORKEY, value);
		}


		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag _tag = new Asn1Tag();
			
			// Marks the position so the tag can be read again when the alternative is an untagged
			// SEQUENCE.
			buffer.Mark();
			int totalLength = buffer.DecodeTagAndLength(_tag);
			
			if (_tag.Equals((short) 0, (short) 32, 16))
			{
				// IssuerAndSerialNumber decodes its own SEQUENCE tag, so the buffer is rewound to
				// before the tag.
				buffer.Reset();
				
				IssuerAndSerialNumber _issuerAndSerialNumber = new IssuerAndSerialNumber();
				Asn1Type _element = (Asn1Type) _issuerAndSerialNumber;
				
				_issuerAndSerialNumber.Decode(buffer, true, totalLength);
				SetElement(_ISSUERANDSERIALNUMBER, _element);
			}
			else if (_tag.Equals((short) 128, (short) 0, 0))
			{
				// Context tag [0], primitive: the tag already read stands in place of the OCTET
				// STRING tag, so the content is decoded implicitly with the length just taken.
				Asn1OctetString _subjectKeyIdentifier = new Asn1OctetString();
				Asn1Type _element = (Asn1Type) _subjectKeyIdentifier;
				
				_subjectKeyIdentifier.Decode(buffer, false, totalLength);
				SetElement(_SUBJECTKEYIDENTIFIER, _element);
			}
			else if (_tag.Equals((short) 128, (short) 32, 1))
			{
				// Context tag [1], constructed, decoded implicitly as an OriginatorPublicKey.
				OriginatorPublicKey _originatorKey = new OriginatorPublicKey();
				Asn1Type _element = (Asn1Type) _originatorKey;
				
				_originatorKey.Decode(buffer, false, totalLength);
				SetElement(_ORIGINATORKEY, _element);
				// With the -9999 length marker the contents end with an end-of-contents tag, which
				// is consumed here.
				if (totalLength == - 9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
			{
				throw new Asn1InvalidChoiceOptionException(buffer, _tag);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			switch (choiceID)
			{
			
				case _ISSUERANDSERIALNUMBER: 
					
					// Encoded with its own SEQUENCE tag, so no extra tag is added.
					_bytes = ((IssuerAndSerialNumber) element).Encode(buffer, true);
					encodedLength += _bytes;
					break;
				
				case _SUBJECTKEYIDENTIFIER: 
					
					_bytes = ((Asn1OctetString) element).Encode(buffer, false);
					// The [0] tag and length are written in front of the implicit content in place
					// of the OCTET STRING tag. For example, a 20-byte identifier gives 20 plus 2
					// tag-and-length bytes.
					_bytes += buffer.EncodeTagAndLength((short) 128, (short) 0, 0, _bytes);
					encodedLength += _bytes;
					break;
				
				case _ORIGINATORKEY: 
					
					_bytes = ((OriginatorPublicKey) element).Encode(buffer, false);
					_bytes += buffer.EncodeTagAndLength((short) 128, (short) 32, 1, _bytes);
					encodedLength += _bytes;
					break;
				
				default: 
					
					// Encoding an instance with no choice set throws.
					throw new Asn1InvalidChoiceOptionException();
				
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			this.Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			
			if (element != null)
			{
				element.Print(_out, ElemName, _level + 1);
			}
			
			this.Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
