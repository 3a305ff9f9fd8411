/*
 * Holds a SEQUENCE OF OtherCertID as the array elements and converts it to and from BER. Decode
 * reads OtherCertID items until the enclosing sequence content is used up and copies them into the
 * array. Encode writes them last to first, since the buffer is filled from the back, then adds the
 * SEQUENCE header. No minimum count is checked, so an empty sequence decodes to a zero-length
 * array and encodes as a header with length 0.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
/*
 * Purpose:     Auxiliary class for the SEQUENCE OF production for
 *              asn1cdecl type CompleteCertificateRefs. This 
 *              is abstract production to be instantiated such that 
 *              CompleteCertificateRefs can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * CompleteCertificateRefs ::=  SEQUENCE OF OtherCertID
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

public class CompleteCertificateRefs : Asn1Type
{
    static CompleteCertificateRefs()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    /// <summary>
    /// Null after the no-argument constructor, in which case getLength and Encode throw
    /// NullReferenceException while Print skips the array.
    /// </summary>
    public OtherCertID[] elements;

    public CompleteCertificateRefs ()
    {
        elements = null;
    }
        
    /// <summary>
    /// Slots start null, and each must be filled before Encode, which calls Encode on every entry.
    /// </summary>
    public CompleteCertificateRefs(int numRecords)
    {
        elements = new OtherCertID [numRecords];
    }

    public CompleteCertificateRefs (OtherCertID[] elements_)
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

        int dTag1 = 0;
        while (!(context.Expired ())) {
            OtherCertID element 
                = new OtherCertID ();
            element.Decode (buffer, true, dTag1);
            vlist.Add(element);
        }
        elements = new OtherCertID [vlist.Count];
        System.Collections.ArrayList tmpArray1 = vlist;
        System.Object[] tmpArray2 = elements;
        Asn1Util.ToArray ((System.Collections.ICollection) tmpArray1, tmpArray2);
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        int codeLength = 0;
              
        {
            int encodeLength;
            for (int i_ = elements.Length - 1; i_ >= 0; i_--)
            {
                encodeLength = elements[i_].Encode (buffer, true);
                codeLength += encodeLength;
            }
        } // end for each element ...

		// When false, the caller writes its own tag around the bare items and only their combined
		// length is returned.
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
                System.String _new_varName = _varName + "[" + i + "]";
                elements[i].Print(_out, _new_varName, _level);
            }
        }
    }
}
}
