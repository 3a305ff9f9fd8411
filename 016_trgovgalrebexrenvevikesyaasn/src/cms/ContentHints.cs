/*
 * Holds a ContentHints value, an optional UTF8String description followed by a required
 * content-type OBJECT IDENTIFIER, and converts it to and from BER. Decode takes the description
 * only when the first element has its tag, then demands the identifier. Encode writes the
 * identifier first and the description only when set, since the buffer is filled from the back.
 * Both directions enforce the description's SIZE (1..MAX) rule by throwing Asn1ConsVioException
 * for an empty string.
 */
using System;
using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type ContentHints. This 
 *              is abstract production to be instantiated such that 
 *              ContentHints can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * ContentHints ::=  SEQUENCE {
 * 	contentDescription UTF8String (SIZE (1..MAX)) OPTIONAL,
 * 	contentType ContentType }
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
public class ContentHints : Asn1Type
{
    static ContentHints()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    /// <summary>
    /// Null means the optional description is absent; the constructors taking only the content type
    /// leave it null.
    /// </summary>
    public Asn1UTF8String        contentDescription;
    public Asn1ObjectIdentifier  contentType;

    public ContentHints ()
    {
		Init ();
    }
    
    public ContentHints (Asn1UTF8String contentDescription_, 
        Asn1ObjectIdentifier contentType_)
    {
        contentDescription = contentDescription_;
        contentType = contentType_;
    }

    public ContentHints (Asn1ObjectIdentifier contentType_)
    {
        contentType = contentType_;
    }

    public ContentHints (System.String contentDescription_, int[] contentType_)
    {
        contentDescription = new Asn1UTF8String (contentDescription_);
        contentType = new Asn1ObjectIdentifier (contentType_);
    }

    public ContentHints (int[] contentType_)
    {
        contentType = new Asn1ObjectIdentifier (contentType_);
    }

	public void Init () {
        contentDescription = null ;
        contentType = null ;
    }

    public override void Decode (Asn1BerDecodeBuffer buffer, 
                                 bool explicitTagging, int implicitLength)
    {
        int    seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) 
                                        : implicitLength;

        Init (); // initialize the elements to their defaults
        Asn1BerDecodeContext context = 
                       new Asn1BerDecodeContext (buffer, seqLen);
        IntHolder lenHolder = new IntHolder ();

        // Universal tag 12 is UTF8String; when the first element has another tag, the description
        // stays null and decoding moves on to the content type.
        if (context.MatchElemTag (0, 0, 12, lenHolder, false))
        {
            contentDescription = new Asn1UTF8String ();
            contentDescription.Decode (buffer, true, lenHolder.mValue);
            // For example, a decoded empty string of length 0 fails here even though its encoding
            // is well formed.
            if (contentDescription.Length < 1)
            {
                throw new Asn1ConsVioException (AsnResources.ConsVio, (long)contentDescription.Length);
            }
        }

        // Universal tag 6 is OBJECT IDENTIFIER; the content type is required, so its absence
        // throws Asn1MissingRequiredException.
        if (context.MatchElemTag (0, 0, 6, lenHolder, false))
        {
            contentType = new Asn1ObjectIdentifier ();
            contentType.Decode (buffer, true, lenHolder.mValue);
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

        // contentType must be set; a null value throws NullReferenceException here.
        encodeLength = contentType.Encode (buffer, true);
        codeLength += encodeLength ;

        // An empty description is rejected rather than written, so encode and decode accept the
        // same values.
        if (contentDescription != null)
        {
            if (contentDescription.Length < 1)
            {
                throw new Asn1ConsVioException (AsnResources.ConsVio, (long)contentDescription.Length);
            }
            encodeLength = contentDescription.Encode (buffer, true);
            codeLength += encodeLength ;

        }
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
        // Fields print one level deeper inside braces, and an absent description is simply
        // omitted.
        _out.WriteLine (_varName + " = { -- SEQUENCE");


        if (contentDescription != null)
        {
            contentDescription.Print (_out, "contentDescription", _level + 1);
        }

        if (contentType != null)
        {
            contentType.Print (_out, "contentType", _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
    }
}
}
