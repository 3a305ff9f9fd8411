/*
 * Holds a ContentReference of three required parts, a content-type OBJECT IDENTIFIER and two OCTET
 * STRINGs, and converts it to and from BER. Decode reads them strictly in order and throws
 * Asn1MissingRequiredException at the first one missing. Encode writes them in reverse, since the
 * buffer is filled from the back, then adds the SEQUENCE header. Print writes whichever fields are
 * set inside braces one level deeper.
 */
using System;
using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type ContentReference. This 
 *              is abstract production to be instantiated such that 
 *              ContentReference can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * ContentReference ::=  SEQUENCE {
 * 	contentType ContentType,
 * 	signedContentIdentifier ContentIdentifier,
 * 	originatorSignatureValue OCTET STRING }
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
public class ContentReference : Asn1Type
{
    static ContentReference()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    public Asn1ObjectIdentifier  contentType;
    public Asn1OctetString       signedContentIdentifier;
    public Asn1OctetString       originatorSignatureValue;

    public ContentReference ()
    {
		Init ();
    }
    
    public ContentReference (Asn1ObjectIdentifier contentType_, 
        Asn1OctetString signedContentIdentifier_, 
        Asn1OctetString originatorSignatureValue_)
    {
        contentType = contentType_;
        signedContentIdentifier = signedContentIdentifier_;
        originatorSignatureValue = originatorSignatureValue_;
    }

    /// <summary>
    /// Convenience form that wraps the raw OID arcs and byte arrays in their ASN.1 types.
    /// </summary>
    public ContentReference (int[] contentType_, 
        byte[] signedContentIdentifier_, 
        byte[] originatorSignatureValue_)
    {
        contentType = new Asn1ObjectIdentifier (contentType_);
        signedContentIdentifier = new Asn1OctetString (signedContentIdentifier_);
        originatorSignatureValue = new Asn1OctetString (originatorSignatureValue_);
    }

	public void Init () {
        contentType = null ;
        signedContentIdentifier = null ;
        originatorSignatureValue = null ;
    }

    public override void Decode (Asn1BerDecodeBuffer buffer, 
                                 bool explicitTagging, int implicitLength)
    {
        int    seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) 
                                        : implicitLength;

        // Reset first so a reused object keeps no fields from an earlier decode.
        Init (); // initialize the elements to their defaults
        Asn1BerDecodeContext context = 
                       new Asn1BerDecodeContext (buffer, seqLen);
        IntHolder lenHolder = new IntHolder ();

        // Universal tag 6 is OBJECT IDENTIFIER; a different or missing first element stops
        // decoding.
        if (context.MatchElemTag (0, 0, 6, lenHolder, false))
        {
            contentType = new Asn1ObjectIdentifier ();
            contentType.Decode (buffer, true, lenHolder.mValue);
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }

        // Both OCTET STRING fields share universal tag 4, so only their position tells them apart:
        // the first one read fills signedContentIdentifier and the second fills
        // originatorSignatureValue.
        if (context.MatchElemTag (0, 0, 4, lenHolder, false))
        {
            signedContentIdentifier = new Asn1OctetString ();
            signedContentIdentifier.Decode (buffer, true, lenHolder.mValue);
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }

        // A sequence holding only an identifier and one OCTET STRING throws here, because the
        // second OCTET STRING is required.
        if (context.MatchElemTag (0, 0, 4, lenHolder, false))
        {
            originatorSignatureValue = new Asn1OctetString ();
            originatorSignatureValue.Decode (buffer, true, lenHolder.mValue);
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        int codeLength = 0;
              
        int encodeLength;

        // This is the reverse of decode order; each field must be non-null or Encode throws
        // NullReferenceException.
        encodeLength = originatorSignatureValue.Encode (buffer, true);
        codeLength += encodeLength ;

        encodeLength = signedContentIdentifier.Encode (buffer, true);
        codeLength += encodeLength ;

        encodeLength = contentType.Encode (buffer, true);
        codeLength += encodeLength ;

		// For example, field encodings of 11, 10 and 66 bytes give codeLength 87, and the SEQUENCE
		// header for that length adds 2 bytes, for 89 in all.
		if (explicitTagging) {
			codeLength += buffer.EncodeTagAndLength  (Asn1Tag.SEQUENCE, 
			                                         codeLength); 
		}
        return codeLength;
    }

    public override void Print (System.IO.TextWriter _out,
                                System.String _varName, int _level)
    {
        Indent (_out, _level);
        _out.WriteLine (_varName + " = { -- SEQUENCE");


        if (contentType != null)
        {
            contentType.Print (_out, "contentType", _level + 1);
        }

        if (signedContentIdentifier != null)
        {
            signedContentIdentifier.Print (_out, "signedContentIdentifier", _level + 1);
        }

        // Null fields are skipped, so a partly built object still prints.
        if (originatorSignatureValue != null)
        {
            originatorSignatureValue.Print (_out, "originatorSignatureValue", _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
    }
}
}
