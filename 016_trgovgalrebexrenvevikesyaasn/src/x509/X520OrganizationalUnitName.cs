/*
 * Holds one of five ASN.1 string alternatives (UTF8String, PrintableString, TeletexString,
 * UniversalString, BMPString) as a choice value and converts it to and from BER. Decode peeks at
 * the next tag, rewinds, and lets the matching string class decode the whole tag-length-value.
 * Encode switches on the stored choice id and has that string write its own tag. Both directions
 * reject a string whose Length is outside 1 to 256. The Set_ methods and the two-argument
 * constructor store the alternative that Encode, ElemName and Print later read through choiceID
 * and the inherited element.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
//***********************************************************
//
// Definitions for choice: X520OrganizationalUnitName
//
//***********************************************************


public class X520OrganizationalUnitName : Asn1Choice {
	public  X520OrganizationalUnitName ()
	{
	}

	/// <summary>
	/// A static constructor, so this SetKey2 call runs once, before any instance of the class is
	/// created.
	/// </summary>
	static X520OrganizationalUnitName ()
	{
		Asn1Type.SetKey2 (_ExplicitValues._rtkey);
	}

	/// <summary>
	/// Stores the element under the given id without matching its class to the id; Encode later
	/// casts by id, so a mismatched pair surfaces there as an InvalidCastException.
	/// </summary>
	public X520OrganizationalUnitName (byte choiceId_, Asn1Type element_)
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
		// Supplies the label Print uses for the nested element, one per alternative; any choiceID
		// outside 1 to 5 falls to the default label.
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

	// BuildX520OrganizationalUnitName method
	public void Set_utf8String (Asn1UTF8String value) {
			// The 1 to 256 Length limit is not checked when setting; only Encode and Decode
			// enforce it.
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
		// Mark saves the position at the start of the tag so each branch can Reset to it; the tag
		// and length are read here only to pick the alternative, and len_ is then handed to the
		// chosen string class, which reads the tag again itself because explicit tagging is passed
		// as true.
		buffer.Mark ();
		int len_ = buffer.DecodeTagAndLength ((Asn1Tag)tag_);

		// Universal primitive tag 12 (0xC) is UTF8String; the later branches test 19
		// PrintableString, 20 TeletexString, 28 UniversalString and 30 BMPString, and because
		// every test requires PRIM, a constructed encoding of any of them matches no branch.
		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0xC)) {
			buffer.Reset ();
			Asn1UTF8String element_ = new Asn1UTF8String ();
			element_.Decode (buffer, true, len_);

			// Size rule: a Length of 0 or 257 throws Asn1ConsVioException, while 1 and 256 pass;
			// by this point the string has already been consumed from the buffer.
			if (element_.Length < 1 || element_.Length > 0x100)
				throw new Asn1ConsVioException (ja.jd.aG (), element_.Length);

			// The literal 1 equals _UTF8STRING, and the other branches likewise use 2 to 5, so
			// renumbering the constants requires changing these calls as well.
			SetElement (1, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x13)) {
			buffer.Reset ();
			Asn1PrintableString element_ = new Asn1PrintableString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x100)
				throw new Asn1ConsVioException (ja.jd.ag (), element_.Length);

			SetElement (2, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x14)) {
			buffer.Reset ();
			Asn1T61String element_ = new Asn1T61String ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x100)
				throw new Asn1ConsVioException (ja.jd.aH (), element_.Length);

			SetElement (3, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x1C)) {
			buffer.Reset ();
			Asn1UniversalString element_ = new Asn1UniversalString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x100)
				throw new Asn1ConsVioException (ja.jd.ah (), element_.Length);

			SetElement (4, element_);
			return;
		}

		if (tag_.Equals ((short)Asn1Tag.UNIV, (short)Asn1Tag.PRIM, (short)0x1E)) {
			buffer.Reset ();
			Asn1BMPString element_ = new Asn1BMPString ();
			element_.Decode (buffer, true, len_);

			if (element_.Length < 1 || element_.Length > 0x100)
				throw new Asn1ConsVioException (ja.jd.aI (), element_.Length);

			SetElement (5, element_);
			return;
		}

		// Any other tag ends here, with the buffer left just past the tag and length already read.
		throw new Asn1InvalidChoiceOptionException (buffer, tag_);
	} // End Decode method

	// Encode method
	public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	{
		// The explicitTagging argument is not consulted; the chosen string always writes its own
		// universal tag because true is passed, and its byte count becomes the result.
		int totalEncodedLength = 0; // in bytes
		int encodedLength;

		// Encode the data field
		switch (choiceID)
		{
			case _UTF8STRING:
			{
				// The cast requires the stored element to be of the class that belongs to
				// choiceID.
				Asn1UTF8String data = (Asn1UTF8String)GetElement ();

				// Same 1 to 256 rule as Decode, so a zero-length value set through Set_utf8String
				// fails here rather than when it was set.
				if (data.Length < 1 || data.Length > 0x100)
					throw new Asn1ConsVioException (ja.jd.aG (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _PRINTABLESTRING:
			{
				Asn1PrintableString data = (Asn1PrintableString)GetElement ();

				if (data.Length < 1 || data.Length > 0x100)
					throw new Asn1ConsVioException (ja.jd.ag (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _TELETEXSTRING:
			{
				Asn1T61String data = (Asn1T61String)GetElement ();

				if (data.Length < 1 || data.Length > 0x100)
					throw new Asn1ConsVioException (ja.jd.aH (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _UNIVERSALSTRING:
			{
				Asn1UniversalString data = (Asn1UniversalString)GetElement ();

				if (data.Length < 1 || data.Length > 0x100)
					throw new Asn1ConsVioException (ja.jd.ah (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			case _BMPSTRING:
			{
				Asn1BMPString data = (Asn1BMPString)GetElement ();

				if (data.Length < 1 || data.Length > 0x100)
					throw new Asn1ConsVioException (ja.jd.aI (), data.Length);

				encodedLength = data.Encode (buffer, true);
				totalEncodedLength += encodedLength;
			}
			break;

			default:
				// Reached whenever choiceID is none of 1 to 5.
				throw new Asn1InvalidChoiceOptionException ();
		} // End switch

		return totalEncodedLength;
	} // End Encode method

	// Print method
	public override void Print (TextWriter _out, String _varName, int _level) {
		// Writes an opening line with the variable name, then the element one level deeper under
		// its ElemName label, then a closing line back at this level.
		this.Indent (_out, _level);
		
		_out.WriteLine (_varName + ja.jd.A ());
		// With no element stored, only the opening and closing lines are written.
		if (element != null) {
			element.Print (_out, this.ElemName, _level + 1);
		}
		this.Indent (_out, _level);
		
		_out.WriteLine (ja.jd.b ());
	} // End Print method
}
}
