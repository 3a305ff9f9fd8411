/*
 * Holds either a UserNotice or an IA5 string as an ASN.1 CHOICE and converts it to and from BER.
 * Decode picks the alternative from the next tag: a universal constructed SEQUENCE (tag 16)
 * becomes UserNotice, and a universal IA5String (tag 22) becomes the string. Either one is decoded
 * after rewinding, so it reads its own tag. Encode dispatches on the stored choice id and casts
 * element to the matching type, so an element given to the constructor must agree with its id.
 * Neither alternative has a size limit.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class Qualifier : Asn1Choice {
	public Qualifier()
	{
	}

	public Qualifier(byte choiceId_, Asn1Type element_)
	{
		SetElement(choiceId_, element_);
	}

	public const byte _USERNOTICE = 1;
	public const byte _CPSURI = 2;
	static Qualifier() {
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}

	public override String ElemName
	{
     get{
		switch (choiceID) {
			case _USERNOTICE:
				return ja.jd.bA();
			case _CPSURI:
				return ja.jd.ba();
			default:
				return ja.jd.D();
		}
     }
	}

	public void Set_userNotice(UserNotice value) {
		SetElement(_USERNOTICE, value);
	}

	public void Set_cPSuri(Asn1IA5String value) {
		SetElement(_CPSURI, value);
	}

	public override void Decode(Asn1BerDecodeBuffer buffer,
		bool explicitTagging, int implicitLength) {
		Asn1Tag tag = new Asn1Tag();

		// Mark and Reset let the tag be inspected here and then read again by the chosen type's
		// own Decode.
		buffer.Mark();
		int decodedLength = buffer.DecodeTagAndLength(tag);

		if (tag.Equals(0, 32, 16)) {
			buffer.Reset();
			UserNotice value_ =
				new UserNotice();

			value_.Decode(buffer, true,
					decodedLength);
			SetElement(_USERNOTICE, value_);
		} else if (tag.Equals(0, 0, 22)) {
			buffer.Reset();
			Asn1IA5String value_ =
				new Asn1IA5String();

			value_.Decode(buffer, true,
					decodedLength);
			SetElement(_CPSURI, value_);
		} else {
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}
	}

	public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int encodedLength = 0;
		int encodeLen;

		// Case 1 is _USERNOTICE and case 2 is _CPSURI; an unset or unknown id throws instead of
		// writing nothing.
		switch (choiceID) {
			case 1:
				UserNotice value_0 =
				(UserNotice)element;

				encodeLen = value_0.Encode(buffer, true);
				encodedLength += encodeLen;
				break;
			case 2:
				Asn1IA5String value_1 =
				(Asn1IA5String)element;

				encodeLen = value_1.Encode(buffer, true);
				encodedLength += encodeLen;
				break;
			default:
				throw new Asn1InvalidChoiceOptionException();
		}

		return encodedLength;
	}

	public override void Print(System.IO.TextWriter _out, String _varName, int _level)
	{
		Indent(_out, _level);
		_out.WriteLine(_varName + ja.jd.A());
		if (element != null)
			element.Print(_out, ElemName, _level + 1);
		Indent(_out, _level);
		_out.WriteLine(ja.jd.b());
	}
}
}
