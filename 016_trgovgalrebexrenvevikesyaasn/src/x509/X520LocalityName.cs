/*
 * Wraps a CHOICE among five ASN.1 string types and reads or writes it as BER. The stored choiceID
 * selects the string type on encode and the label on print, while Decode selects it from the
 * incoming tag. Decode and Encode each apply the same inclusive 1–128 length bound to every
 * alternative, so a value that decodes will also encode.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class X520LocalityName :  Asn1Choice {
	public const byte  _UTF8STRING = 1;
	public const byte  _PRINTABLESTRING = 2;
	public const byte  _TELETEXSTRING = 3;
	public const byte  _UNIVERSALSTRING = 4;
	public const byte  _BMPSTRING = 5;


    /// <summary>
    /// Runs once per type before first use, so the runtime key is set before any instance decodes
    /// or encodes.
    /// </summary>
    static X520LocalityName() {
		// workaround: make sure runtime class(es) are loaded
		Asn1Type.SetKey2(_ExplicitValues._rtkey);
    }

    public X520LocalityName () {
    }

    /// <summary>
    /// The pair is kept as given; if the id names a different string type than element_, the cast
    /// in Encode fails.
    /// </summary>
    public X520LocalityName (byte choiceId_, Asn1Type element_) {
		SetElement (choiceId_, element_);
    }


    /// <summary>
    /// Gives the name under which Print shows the element; ids other than 1–5 yield ja.jd.D().
    /// </summary>
    public override String ElemName {
		get {
			switch (choiceID) {
            case _UTF8STRING:
                return ja.jd.ad();
            case _PRINTABLESTRING:
                return ja.jd.aE();
            case _TELETEXSTRING:
                return ja.jd.ae();
            case _UNIVERSALSTRING:
                return ja.jd.aF();
            case _BMPSTRING:
                return ja.jd.af();
			}
			return ja.jd.D();
		}
    }


    /// <summary>
    /// Each setter pairs the value with its fixed choiceID, so the id always names the value's
    /// type.
    /// </summary>
    public void Set_utf8String (Asn1UTF8String value) {
		SetElement (_UTF8STRING, value);
    }


    public void Set_printableString (Asn1PrintableString value) {
		SetElement (_PRINTABLESTRING, value);
    }


    public void Set_teletexString (Asn1T61String value) {
		SetElement (_TELETEXSTRING, value);
    }


    public void Set_universalString (Asn1UniversalString value) {
		SetElement (_UNIVERSALSTRING, value);
    }


    public void Set_bmpString (Asn1BMPString value) {
		SetElement (_BMPSTRING, value);
    }


    public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {

		Asn1Tag tag_ = new Asn1Tag ();
		// Rewinding after peeking lets the chosen string type decode the full element, tag
		// included, via explicit tagging true.
		buffer.Mark ();
		int len_ = buffer.DecodeTagAndLength (tag_);

		// Tag 12 in universal class and primitive form; the branches that follow check 19, 20, 28
		// and 30, and any other tag reaches the final exception.
		if (tag_.Equals ((short)(0x00), (short)(0x00), (short)12)) {
		    buffer.Reset ();

		    Asn1UTF8String e = new Asn1UTF8String ();
		    e.Decode (buffer, true, len_);
		    // Lengths from 1 through 128 are accepted; for example, 129 throws
		    // Asn1ConsVioException and leaves the current element unchanged.
		    if (e.Length < 1 || e.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aG(), e.Length);
		    SetElement (_UTF8STRING, e);
		    return;
		}
		else if (tag_.Equals ((short)(0x00), (short)(0x00), (short)19)) {
		    buffer.Reset ();

		    Asn1PrintableString e = new Asn1PrintableString ();
		    e.Decode (buffer, true, len_);
		    if (e.Length < 1 || e.Length > 128)
                throw new Asn1ConsVioException (ja.jd.ag(), e.Length);
		    SetElement (_PRINTABLESTRING, e);
		    return;
		}
		else if (tag_.Equals ((short)(0x00), (short)(0x00), (short)20)) {
		    buffer.Reset ();

		    Asn1T61String e = new Asn1T61String ();
		    e.Decode (buffer, true, len_);
		    if (e.Length < 1 || e.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aH(), e.Length);
		    SetElement (_TELETEXSTRING, e);
		    return;
		}
		else if (tag_.Equals ((short)(0x00), (short)(0x00), (short)28)) {
		    buffer.Reset ();

		    Asn1UniversalString e = new Asn1UniversalString ();
		    e.Decode (buffer, true, len_);
		    if (e.Length < 1 || e.Length > 128)
                throw new Asn1ConsVioException (ja.jd.ah(), e.Length);
		    SetElement (_UNIVERSALSTRING, e);
		    return;
		}
		else if (tag_.Equals ((short)(0x00), (short)(0x00), (short)30)) {
		    buffer.Reset ();

		    Asn1BMPString e = new Asn1BMPString ();
		    e.Decode (buffer, true, len_);
		    if (e.Length < 1 || e.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aI(), e.Length);
		    SetElement (_BMPSTRING, e);
		    return;
		}
		else {
		    // The buffer position is left past the unmatched tag and length.
		    throw new Asn1InvalidChoiceOptionException (buffer, tag_);
		}

    } // Decode()


    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
		int encodedLength = 0;
		int sizeVal;
		// Exactly one branch runs, so encodedLength ends up equal to the single element's encoded
		// size.
		switch (choiceID) {
		case _UTF8STRING:
		    Asn1UTF8String r1 = (Asn1UTF8String)GetElement ();
		    // The setters do not check length, so a value outside 1–128 is only caught at this
		    // point.
		    if (r1.Length < 1 || r1.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aG(), r1.Length);
		    sizeVal = r1.Encode (buffer, true);
		    encodedLength += sizeVal;
		    break;

		case _PRINTABLESTRING:
		    Asn1PrintableString r2 = (Asn1PrintableString)GetElement ();
		    if (r2.Length < 1 || r2.Length > 128)
                throw new Asn1ConsVioException (ja.jd.ag(), r2.Length);
		    sizeVal = r2.Encode (buffer, true);
		    encodedLength += sizeVal;
		    break;

		case _TELETEXSTRING:
		    Asn1T61String r3 = (Asn1T61String)GetElement ();
		    if (r3.Length < 1 || r3.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aH(), r3.Length);
		    sizeVal = r3.Encode (buffer, true);
		    encodedLength += sizeVal;
		    break;

		case _UNIVERSALSTRING:
		    Asn1UniversalString r4 = (Asn1UniversalString)GetElement ();
		    if (r4.Length < 1 || r4.Length > 128)
                throw new Asn1ConsVioException (ja.jd.ah(), r4.Length);
		    sizeVal = r4.Encode (buffer, true);
		    encodedLength += sizeVal;
		    break;

		case _BMPSTRING:
		    Asn1BMPString r5 = (Asn1BMPString)GetElement ();
		    if (r5.Length < 1 || r5.Length > 128)
                throw new Asn1ConsVioException (ja.jd.aI(), r5.Length);
		    sizeVal = r5.Encode (buffer, true);
		    encodedLength += sizeVal;
		    break;

		default:
		    // Any choiceID other than 1–5 lands here.
		    throw new Asn1InvalidChoiceOptionException ();
 		}
	    return encodedLength;
    }


    public override void Print (TextWriter _out, System.String _varName, int _level) {
		// The element is printed at _level + 1 between two lines at _level, and it is skipped when
		// element is null.
		Indent (_out, _level);
		_out.WriteLine (_varName + ja.jd.A());
		if (element != null)
    	        element.Print (_out, ElemName, _level + 1);
		Indent (_out, _level);
		_out.WriteLine (ja.jd.b());
    }


} // class X520LocalityName
} // namespace tr.gov.galrebex.renvevik.esya.asn.x509
