/*
 * Represents the responder identifier as an ASN.1 CHOICE between a Name under context tag [1] and
 * an octet string under context tag [2]. The base class keeps the chosen alternative in choiceID
 * and element, and the constructor and setters fill both through SetElement. Decode picks the
 * alternative from the first tag it reads. Encode writes the chosen element and then its explicit
 * context tag. ElemName supplies the field name that Print shows.
 */
using System;
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{

	public class ResponderID : Asn1Choice
	{
		static ResponderID()
		{
			Asn1Choice.SetKey2(_ocspValues._rtkey);
		}

		// constructor
		public ResponderID() {}

		// constructor
		public ResponderID(byte choiceId_, Asn1Type element_)
		{
			// choiceId_ must be _BYNAME or _BYKEY, and element_ must have the matching type.
			// Otherwise Encode fails in its cast or its default case.
			SetElement(choiceId_, element_);
		}


		/// <summary>
		/// Returns "undefined" when choiceID is neither constant, for example before any element is
		/// set.
		/// </summary>
		public override System.String ElemName
		{
			get
			{
				switch (choiceID)
				{
				case _BYNAME:
					{
						return "byName";
					}
				case _BYKEY:
					{
						return "byKey";
					}
				default:
					{
						return "undefined";
					}
				}
			}
		}
		// setter for byName
		public void Set_byName(tr.gov.galrebex.renvevik.esya.asn.x509.Name value)
		{
			SetElement(_BYNAME, value);
		}
		// setter for byKey
		public void Set_byKey(Asn1OctetString value)
		{
			SetElement(_BYKEY, value);
		}
		// constants for use with choiceID
		public const System.Byte _BYNAME = (System.Byte) (1);
		/// <summary>
		/// These values double as the context tag numbers that Decode compares against, so changing
		/// them changes what is accepted on the wire.
		/// </summary>
		public const System.Byte _BYKEY = (System.Byte) (2);

		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag tag = new Asn1Tag();
			buffer.Mark();
			// The CHOICE has no tag of its own, so explicitTagging and implicitLength are ignored,
			// and the first tag read decides the alternative.
			int elemLen = buffer.DecodeTagAndLength(tag);

			// Both alternatives use constructed context tags. The inner value is then decoded with
			// its own tag, for example [1] wrapping the SEQUENCE of a Name.
			if (tag.Equals(0x80, 0x20, _BYNAME))
			{
				tr.gov.galrebex.renvevik.esya.asn.x509.Name element = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
				element.Decode(buffer, true, elemLen);
				SetElement(_BYNAME, element);
			}
			else if (tag.Equals(0x80, 0x20, _BYKEY))
			{
				// An unexpected tag such as [3] goes to the final else and throws
				// Asn1InvalidChoiceOptionException.
				Asn1OctetString element = new Asn1OctetString();
				element.Decode(buffer, true, elemLen);
				SetElement(_BYKEY, element);
			}
			else throw new Asn1InvalidChoiceOptionException(buffer, tag);
		} // end of method ResponderID.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			switch(choiceID)
			{
				case _BYNAME:
				{
					encodedLength = ((tr.gov.galrebex.renvevik.esya.asn.x509.Name)element).Encode(buffer, true);
					// The explicit [1] header is written after the content so that it precedes it
					// in the output, and its bytes are included in the returned length.
					encodedLength += buffer.EncodeTagAndLength(0x80,0x20,1,encodedLength);
					totalEncodedLength += encodedLength;
					break;
				}
				case _BYKEY:
				{
					encodedLength = ((Asn1OctetString)element).Encode(buffer, true);
					// The octet string keeps its own tag inside the explicit [2] wrapper.
					encodedLength += buffer.EncodeTagAndLength(0x80,0x20,2,encodedLength);
					totalEncodedLength += encodedLength;
					break;
				}
				default:
				{
					// Reached when choiceID is neither constant, so a ResponderID with no
					// alternative set cannot be encoded.
					throw new Asn1InvalidChoiceOptionException();
				}
			}

			return totalEncodedLength;
		} // end of method ResponderID.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);

			_out.WriteLine(_varName + " ::= CHOICE {");

			// The element is printed under the name from ElemName, such as "byKey". Print writes
			// an empty braces block when no element is set.
			if (element != null)
				element.Print(_out, ElemName, _level + 1);

			Indent(_out, _level);
			_out.WriteLine("}");

		} // end of method ResponderID.Print(TextWriter,string,int)


	} // end of class ResponderID
}
