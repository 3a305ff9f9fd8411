/*
 * Holds a CMS ContentInfo, a content-type OBJECT IDENTIFIER followed by content under an explicit
 * [0] tag, and converts it to and from BER. Decode requires both parts, strips the [0] wrapper
 * around the open-type content and reads the end-of-contents markers that indefinite-length
 * encodings need. Encode writes the content, wraps it in [0], then writes the identifier and the
 * optional SEQUENCE header.
 */
using System;
using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type ContentInfo. This 
 *              is abstract production to be instantiated such that 
 *              ContentInfo can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * ContentInfo ::= SEQUENCE {
 * 	contentType OBJECT IDENTIFIER,
 * 	content [0] EXPLICIT OPEN.&Type
 * }
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
public class ContentInfo : Asn1Type
{
    static ContentInfo()
    {
        SetKey2(_cmsValues._rtkey);
    }
    public Asn1ObjectIdentifier  contentType;
    /// <summary>
    /// Held as an open type; this class does not interpret it according to contentType.
    /// </summary>
    public Asn1OpenType          content;

    public ContentInfo ()
    {
		Init ();
    }
    
    public ContentInfo (Asn1ObjectIdentifier contentType_, 
        Asn1OpenType content_)
    {
        contentType = contentType_;
        content = content_;
    }

    public ContentInfo (int[] contentType_, 
        Asn1OpenType content_)
    {
        contentType = new Asn1ObjectIdentifier (contentType_);
        content = content_;
    }

	public void Init () {
        contentType = null ;
        content = null ;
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

        if (context.MatchElemTag (0, 0, 6, lenHolder, false))
        {
            contentType = new Asn1ObjectIdentifier ();
            contentType.Decode (buffer, true, lenHolder.mValue);
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }

        // Unlike the identifier match, this one consumes the [0] tag and length, keeping the
        // length so an indefinite form can be closed below.
        if (context.MatchElemTag (Asn1Tag.CNTX, Asn1Tag.EXP, 0, lenHolder, true))
        {
            content = new Asn1OpenType ();
            content.Decode (buffer, true, 0);
            // With indefinite length, the [0] content ends with an end-of-contents marker that
            // must be read before anything after it.
            if (lenHolder.mValue == Asn1Status.INDEFLEN)
            {
                MatchTag (buffer, Asn1Tag.EOC);
            }
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }

        // Likewise, when the outer SEQUENCE tag was read here with indefinite length, its own
        // end-of-contents marker is read last.
        if (explicitTagging && (seqLen == Asn1Status.INDEFLEN))
        {
            MatchTag (buffer, Asn1Tag.EOC);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        int codeLength = 0;
              
        int encodeLength;

        // content and contentType must both be set before encoding; a null one throws
        // NullReferenceException.
        encodeLength = content.Encode (buffer, true);
        // The [0] header length covers only the encoded content: for example, 40 content bytes get
        // a 2-byte header, so this part adds 42 to codeLength.
        encodeLength += buffer.EncodeTagAndLength (Asn1Tag.CNTX, 
                                                   Asn1Tag.EXP, 
												   0, 
												   encodeLength);
        codeLength += encodeLength ;

        encodeLength = contentType.Encode (buffer, true);
        codeLength += encodeLength ;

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

        if (content != null)
        {
            content.Print (_out, "content", _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
    }
}
}
