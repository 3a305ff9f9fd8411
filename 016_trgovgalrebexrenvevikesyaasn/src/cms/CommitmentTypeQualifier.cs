/*
 * Holds one commitment-type qualifier, an OBJECT IDENTIFIER followed by an open-type value, and
 * converts it to and from BER. Decode requires both parts in that order and throws
 * Asn1MissingRequiredException if either is absent. Encode writes the qualifier before the
 * identifier because the buffer is filled from the back, then adds the SEQUENCE header. Print
 * writes the two parts inside braces one level deeper.
 */
using System;
using Com.Objsys.Asn1.Runtime;
/*
 * Purpose:     Class declaration for the SEQUENCE 
 *              asn1cdecl type CommitmentTypeQualifier. This 
 *              is abstract production to be instantiated such that 
 *              CommitmentTypeQualifier can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * CommitmentTypeQualifier ::=  SEQUENCE {
 * 	commitmentTypeIdentifier OBJECT IDENTIFIER,
 * 	qualifier OPEN.&Type({SupportedQualifiers}{@commitmentTypeIdentifier}) }
 * 
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
public class CommitmentTypeQualifier : Asn1Type
{
    static CommitmentTypeQualifier()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    public Asn1ObjectIdentifier commitmentTypeIdentifier;
    /// <summary>
    /// Decode accepts any single element after the identifier here; its type is not looked up from
    /// commitmentTypeIdentifier in this class.
    /// </summary>
    public Asn1OpenType         qualifier;

    public CommitmentTypeQualifier ()
    {
		Init ();
    }
    
    public CommitmentTypeQualifier (Asn1ObjectIdentifier commitmentTypeIdentifier_, 
        Asn1OpenType qualifier_)
    {
        commitmentTypeIdentifier = commitmentTypeIdentifier_;
        qualifier = qualifier_;
    }

    public CommitmentTypeQualifier (int[] commitmentTypeIdentifier_, 
        Asn1OpenType qualifier_)
    {
        commitmentTypeIdentifier = new Asn1ObjectIdentifier (commitmentTypeIdentifier_);
        qualifier = qualifier_;
    }

	public void Init () {
        commitmentTypeIdentifier = null ;
        qualifier = null ;
    }

    public override void Decode (Asn1BerDecodeBuffer buffer, 
                                 bool explicitTagging, int implicitLength)
    {
        int    seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) 
                                        : implicitLength;

        // Reset first so a reused object holds no values from an earlier decode.
        Init (); // initialize the elements to their defaults
        Asn1BerDecodeContext context = 
                       new Asn1BerDecodeContext (buffer, seqLen);
        IntHolder lenHolder = new IntHolder ();

        // Universal tag 6 is OBJECT IDENTIFIER; any other first element, or none, fails as a
        // missing required field.
        if (context.MatchElemTag (0, 0, 6, lenHolder, false))
        {
            commitmentTypeIdentifier = new Asn1ObjectIdentifier ();
            commitmentTypeIdentifier.Decode (buffer, true, lenHolder.mValue);
        }
        else
        {
            throw new Asn1MissingRequiredException (buffer);
        }

        // The context expires once seqLen bytes are consumed, so a sequence holding only the
        // identifier throws here.
        if (!(context.Expired ()))
        {
            qualifier = new Asn1OpenType ();
            qualifier.Decode (buffer, true, 0);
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

        // Encode on a null qualifier or identifier throws NullReferenceException, so both must be
        // set, by a constructor or by Decode, before encoding.
        encodeLength = qualifier.Encode (buffer, true);
        codeLength += encodeLength ;

        encodeLength = commitmentTypeIdentifier.Encode (buffer, true);
        codeLength += encodeLength ;

		// Example: a 9-byte identifier encoding and a 15-byte qualifier give codeLength 24, and
		// the SEQUENCE header for that length then adds 2 more bytes.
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


        if (commitmentTypeIdentifier != null)
        {
            commitmentTypeIdentifier.Print (_out, "commitmentTypeIdentifier", _level + 1);
        }

        if (qualifier != null)
        {
            qualifier.Print (_out, "qualifier", _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine("}");
    }
}
}
