/*
 * Carries the same five-way string choice as X520OrganizationalUnitName, with identical tags,
 * choice ids, labels and control flow, but allows a string Length of 1 to 32768 instead of 1 to
 * 256. Decode peeks at the tag, rewinds, and lets the matching string class decode the full
 * encoding. Encode writes the stored alternative with its own universal tag. Set_ methods or the
 * two-argument constructor fill choiceID and element, which Encode, ElemName and Print then read.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
//***********************************************************
//
// Definitions for choice: X520name
//
//***********************************************************


public class X520name : Asn1Choice {
	public  X520name ()
	{
	}

	/// <summary>
	/// Runs once, before the first instance is constructed.
	/// </summary>
	static X520name ()
	{
		Asn1Type.SetKey2 (_ExplicitValues._rtkey);
	}

	/// <summary>
	/// The id and element are stored as given; if the element's class does not belong to that id,
	/// the cast in Encode throws InvalidCastException.
	/// </summary>
	public X520name (byte choiceId_, Asn1Type element_)
	{
		this.SetElement (choiceId_, element_);
	}

	// Tags for present choice items
	public const byte _UTF8STRING = (byte)1;
	public const byte _PRINTABLESTRING = (byte)2;
	public const byte _TELETEXSTRING = (byte)3;
	public const byte _UNIVERSALSTRING = (byte)4;
	public const byte _BMPSTRING = (byte)5;

	// ElemName property
	public override String ElemName { get {
		// The label chosen here is what Print passes to the nested element; ids other than 1 to 5
		// get the default label.
		switch (choiceID)
		{
			case _UTF8STRING:
				return ja.jd.ad ();
			case _PRINTABLESTRING:
				return ja.jd.aE ();
			case _TELETEXSTRING:
				return ja.jd.ae ();
			case _UNIVERSALSTRING:
				return ja.jd.aF ();
			case _BMPSTRING:
				return ja.jd.af ();
			default:
				return ja.jd.D ();
		}
	}}

	// BuildX520name method
	public void Set_utf8String (Asn1UTF8String value) {
			// No size check happens on set; a Length outside 1 to 32768 is rejected only when
			// encoding.
			SetElement (_UTF8STRING, value);
	} // End set_ method

	public void Set_printableString (Asn1PrintableString value) {
			SetElement (_PRINTABLESTRING, value);
	} // End set_ method

	public void Set_teletexString (Asn1T61String value) {
			SetElement (_TELETEXSTRING, value);
	} // End set_ method

	public void Set_universalString (Asn1UniversalString value) {
			SetElement (_UNIVERSALSTRING, value);
	} // End set_ method

	public void Set_bmpString (Asn1BMPString value) {
			SetElement (_BMPSTRING, value);
	} // End set_ method


	/// <param name="explicitTagging">if true, this class's tag and length should
	/// be decoded, otherwise they should not be decoded.</param>
	// Decode method
	public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
	{
		Asn1Tag tag_ = new Asn1Tag ();
		// The tag and length are decoded only to select a branch; Reset then returns to the marked
		// start so the string class re-reads its own tag, using len_ as the content length.
		buffer.Mark ();
		int len_ = buffer.DecodeTagAndLength ((Asn1Tag)tag_);

		// Tags tested in order: 12 UTF8String, 19 PrintableString, 20 TeletexString, 28
		// UniversalString, 30 BMPString, each universal and primitive only.
		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0xC)) {
			buffer.Reset ();
			Asn1UTF8String element_ = new Asn1UTF8String ();
			element_.Decode (buffer, true, len_);

			// 0x8000 is 32768, so a Length of 32768 is accepted and 32769 or 0 throws
			// Asn1ConsVioException after the bytes were read.
			if (element_.Length < 1 || element_.Length > 0x8000)
				throw new Asn1ConsVioException (ja.jd.aG (), element_.Length);

			// Literal ids 1 to 5 here must stay in step with the constants declared above.
			SetElement (1, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x13)) {
			buffer.Reset ();
			Asn1PrintableString element_ = new Asn1PrintableString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x8000)
				throw new Asn1ConsVioException (ja.jd.ag (), element_.Length);

			SetElement (2, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x14)) {
			buffer.Reset ();
			Asn1T61String element_ = new Asn1T61String ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x8000)
				throw new Asn1ConsVioException (ja.jd.aH (), element_.Length);

			SetElement (3, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x1C)) {
			buffer.Reset ();
			Asn1UniversalString element_ = new Asn1UniversalString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x8000)
				throw new Asn1ConsVioException (ja.jd.ah (), element_.Length);

			SetElement (4, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x1E)) {
			buffer.Reset ();
			Asn1BMPString element_ = new Asn1BMPString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x8000)
				throw new Asn1ConsVioException (ja.jd.aI (), element_.Length);

			SetElement (5, element_);
			return;
		}

		// An unmatched tag throws with the buffer positioned after the tag and length.
		throw new Asn1InvalidChoiceOptionException (buffer, tag_);
	} // End Decode method

	// Encode method
	public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		// Ignores explicitTagging and returns exactly the byte count reported by the selected
		// string's own Encode.
		int totalEncodedLength = 0; // in bytes
		int encodedLength;

		// Encode the data field
		switch (choiceID)
		{
			case _UTF8STRING:
			{
				Asn1UTF8String data = (Asn1UTF8String)GetElement ();

				// Mirrors the decode-side limit, so a value accepted by Decode always passes this
				// check on re-encoding.
				if (data.Length < 1 || data.Length > 0x8000)
					throw new Asn1ConsVioException (ja.jd.aG (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _PRINTABLESTRING:
			{
				Asn1PrintableString data = (Asn1PrintableString)GetElement ();

				if (data.Length < 1 || data.Length > 0x8000)
					throw new Asn1ConsVioException (ja.jd.ag (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _TELETEXSTRING:
			{
				Asn1T61String data = (Asn1T61String)GetElement ();

				if (data.Length < 1 || data.Length > 0x8000)
					throw new Asn1ConsVioException (ja.jd.aH (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _UNIVERSALSTRING:
			{
				Asn1UniversalString data = (Asn1UniversalString)GetElement ();

				if (data.Length < 1 || data.Length > 0x8000)
					throw new Asn1ConsVioException (ja.jd.ah (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _BMPSTRING:
			{
				Asn1BMPString data = (Asn1BMPString)GetElement ();

				if (data.Length < 1 || data.Length > 0x8000)
					throw new Asn1ConsVioException (ja.jd.aI (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			default:
				// Thrown when choiceID is not 1 to 5.
				throw new Asn1InvalidChoiceOptionException ();
		} // End switch

		return totalEncodedLength;
	} // End Encode method

	// Print method
	public override void Print (TextWriter _out, String _varName, int _level) {
		this.Indent (_out, _level);
		
		_out.WriteLine (_varName + ja.jd.A ());
		// A null element yields just the name line and the closing line, both at the caller's
		// indent level.
		if (element != null) {
			element.Print (_out, this.ElemName, _level + 1);
		}
		this.Indent (_out, _level);
		
		_out.WriteLine (ja.jd.b ());
	} // End Print method
}
}
