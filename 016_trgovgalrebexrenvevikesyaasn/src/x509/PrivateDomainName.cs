/*
 * Holds one of two string forms as an ASN.1 CHOICE and converts it to and from BER. Decode looks
 * at the next tag to pick the alternative, rewinds, and lets the chosen string type read its own
 * tag and contents. Encode casts the stored element back by choice id and writes it with its tag.
 * Both directions reject strings shorter than 1 or longer than 16 characters, so Decode never
 * stores such a value and Encode never writes one. Print writes the variable name, then the
 * selected element one level deeper, then a closing line.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class PrivateDomainName : Asn1Choice {
	public PrivateDomainName()
	{
	}

	/// <summary>
	/// Stores element_ under choiceId_ as given; the type is not checked here, so it must match the
	/// id or the cast in Encode throws.
	/// </summary>
	public PrivateDomainName(byte choiceId_, Asn1Type element_)
	{
		SetElement(choiceId_, element_);
	}

	public const byte _NUMERIC = 1;
	public const byte _PRINTABLE = 2;
	static PrivateDomainName() {
		Asn1Type.SetKey2(_ExplicitValues._rtkey);
	}

	/// <summary>
	/// Returns the name for the selected alternative; any other choice id, including an unset one,
	/// gets the default name.
	/// </summary>
	public override String ElemName
	{
     get{
		switch (choiceID) {
			case _NUMERIC:
				return ja.jd.C();
			case _PRINTABLE:
				return ja.jd.c();
			default:
				return ja.jd.D();
		}
     }
	}

	public void Set_numeric(Asn1NumericString value) {
		SetElement(_NUMERIC, value);
	}

	public void Set_printable(Asn1PrintableString value) {
		SetElement(_PRINTABLE, value);
	}

	public override void Decode(Asn1BerDecodeBuffer buffer,
		bool explicitTagging, int implicitLength) {
		Asn1Tag tag = new Asn1Tag();

		// Marks the position so the tag read here can be undone; the string decoders below use
		// explicit tagging and read the tag again themselves.
		buffer.Mark();
		int decodedLength = buffer.DecodeTagAndLength(tag);

		// Universal class, primitive, tag 18 is NumericString, and tag 19 below is
		// PrintableString; any other tag is not an alternative of this choice.
		if (tag.Equals(0, 0, 18)) {
			buffer.Reset();
			Asn1NumericString value_ =
				new Asn1NumericString();

			value_.Decode(buffer, true,
					decodedLength);
			// The size limit is checked after decoding, so an empty string or one of 17 characters
			// throws with its actual length.
			if ((value_.Length < 1) ||
				(value_.Length > 16)) {
				throw new Asn1ConsVioException(ja.jd.d(),
					value_.Length);
			}
			SetElement(_NUMERIC, value_);
		} else if (tag.Equals(0, 0, 19)) {
			buffer.Reset();
			Asn1PrintableString value_ =
				new Asn1PrintableString();

			value_.Decode(buffer, true,
					decodedLength);
			if ((value_.Length < 1) ||
				(value_.Length > 16)) {
				throw new Asn1ConsVioException(ja.jd.E(),
					value_.Length);
			}
			SetElement(_PRINTABLE, value_);
		} else {
			throw new Asn1InvalidChoiceOptionException(buffer, tag);
		}
	}

	public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int encodedLength = 0;
		int encodeLen;

		// Cases 1 and 2 are the values of _NUMERIC and _PRINTABLE, and the same 1 to 16 limit as
		// Decode is enforced before anything is written.
		switch (choiceID) {
			case 1:
				Asn1NumericString value_0 =
				(Asn1NumericString)element;
				if ((value_0.Length < 1) ||
					(value_0.Length > 16)) {
					throw new Asn1ConsVioException(ja.jd.d(),
						value_0.Length);
				}

				encodeLen = value_0.Encode(buffer, true);
				encodedLength += encodeLen;
				break;
			case 2:
				Asn1PrintableString value_1 =
				(Asn1PrintableString)element;
				if ((value_1.Length < 1) ||
					(value_1.Length > 16)) {
					throw new Asn1ConsVioException(ja.jd.E(),
						value_1.Length);
				}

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
