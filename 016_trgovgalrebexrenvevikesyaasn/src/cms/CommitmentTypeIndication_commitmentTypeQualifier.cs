/*
 * Holds a SEQUENCE SIZE (1..MAX) OF CommitmentTypeQualifier as the array elements and converts it
 * to and from BER. Decode reads items until the enclosing sequence content is used up, then copies
 * them into the array. Encode writes the items and then the SEQUENCE header. Both directions
 * reject an empty list with Asn1ConsVioException.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
/*
 * Purpose:     Auxiliary class for the SEQUENCE OF production for
 *              asn1cdecl type CommitmentTypeIndication_commitmentTypeQualifier. This 
 *              is abstract production to be instantiated such that 
 *              CommitmentTypeIndication_commitmentTypeQualifier can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * CommitmentTypeIndication_commitmentTypeQualifier ::=  SEQUENCE SIZE (1..MAX) OF CommitmentTypeQualifier
 * 
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

public class CommitmentTypeIndication_commitmentTypeQualifier : Asn1Type
{
    static CommitmentTypeIndication_commitmentTypeQualifier()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    /// <summary>
    /// Null after the no-argument constructor; getLength and Encode read elements.Length and so
    /// throw NullReferenceException until it is set.
    /// </summary>
    public CommitmentTypeQualifier[] elements;

    public CommitmentTypeIndication_commitmentTypeQualifier ()
    {
        elements = null;
    }
        
    public CommitmentTypeIndication_commitmentTypeQualifier(int numRecords)
    {
        elements = new CommitmentTypeQualifier [numRecords];
    }

    public CommitmentTypeIndication_commitmentTypeQualifier (CommitmentTypeQualifier[] elements_)
    {
        elements = elements_;
    }

	public int getLength () {
		return elements.Length;
	}

    public override void Decode (Asn1BerDecodeBuffer buffer, 
                                 bool explicitTagging, int implicitLength)
    {
        int    seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) 
                                        : implicitLength;

        ArrayList vlist = new ArrayList ();
        Asn1BerDecodeContext context = 
                       new Asn1BerDecodeContext (buffer, seqLen);

        // Passed as the length with explicit tagging on, so each CommitmentTypeQualifier reads its
        // own SEQUENCE tag and does not use this value.
        int dTag1 = 0;
        while (!(context.Expired ())) {
            CommitmentTypeQualifier element 
                = new CommitmentTypeQualifier ();
            element.Decode (buffer, true, dTag1);
            vlist.Add(element);
        }
        elements = new CommitmentTypeQualifier [vlist.Count];
        System.Collections.ArrayList tmpArray1 = vlist;
        // By array covariance this Object[] is the elements array itself, so ToArray fills
        // elements directly.
        System.Object[] tmpArray2 = elements;
        Asn1Util.ToArray ((System.Collections.ICollection) tmpArray1, tmpArray2);
        // An empty sequence, such as the tag followed by length 0, expires at once, leaves zero
        // items and throws here with the value 0.
        if (elements.Length < 1)
        {
            throw new Asn1ConsVioException (AsnResources.ConsVio, (long)elements.Length);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        int codeLength = 0;
              
        if (elements.Length < 1)
        {
            throw new Asn1ConsVioException (AsnResources.ConsVio, (long)elements.Length);
        }
        {
            int encodeLength;
            // Items are written last to first because the buffer is filled from its end toward its
            // front, which leaves them in their original order once done.
            for (int i_ = elements.Length - 1; i_ >= 0; i_--)
            {
                encodeLength = elements[i_].Encode (buffer, true);
                codeLength += encodeLength;
            }
        } // end for each element ...

		if (explicitTagging) {
			codeLength += buffer.EncodeTagAndLength  (Asn1Tag.SEQUENCE, 
			                                         codeLength); 
		}
        return codeLength;
    }

    public override void Print (System.IO.TextWriter _out,
                                System.String _varName, int _level)
    {
        if (elements != null)
        {
            for (int i = 0; i < elements.Length; i++)
            {
                // Items print at the caller's level with no enclosing braces, named from the
                // caller's name plus the index, e.g. q becomes q[0], q[1].
                System.String _new_varName = _varName + "[" + i + "]";
                elements[i].Print(_out, _new_varName, _level);
            }
        }
    }
}
}
