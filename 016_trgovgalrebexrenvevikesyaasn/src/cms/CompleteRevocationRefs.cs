/*
 * Holds a SEQUENCE OF CrlOcspRef as the array elements and converts it to and from BER. Decode
 * reads CrlOcspRef items until the enclosing sequence content is used up and copies them into the
 * array. Encode writes them last to first, since the buffer is filled from the back, then adds the
 * SEQUENCE header. No minimum count is checked, so an empty sequence decodes to a zero-length
 * array.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
/*
 * Purpose:     Auxiliary class for the SEQUENCE OF production for
 *              asn1cdecl type CompleteRevocationRefs. This 
 *              is abstract production to be instantiated such that 
 *              CompleteRevocationRefs can be used in all the generated 
 *              proxy classes. Production is as follows:
 * 
 * CompleteRevocationRefs ::=  SEQUENCE OF CrlOcspRef
 * -- 
 */

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

public class CompleteRevocationRefs : Asn1Type
{
    static CompleteRevocationRefs()
    {
        SetKey2(_etsi101733Values._rtkey);
    }
    /// <summary>
    /// Null after the no-argument constructor; getLength and Encode would then throw
    /// NullReferenceException, while Print skips it.
    /// </summary>
    public CrlOcspRef[] elements;

    public CompleteRevocationRefs ()
    {
        elements = null;
    }
        
    /// <summary>
    /// Slots start null, and each must be filled before Encode calls Encode on every entry.
    /// </summary>
    public CompleteRevocationRefs(int numRecords)
    {
        elements = new CrlOcspRef [numRecords];
    }

    public CompleteRevocationRefs (CrlOcspRef[] elements_)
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
            CrlOcspRef element 
                = new CrlOcspRef ();
            element.Decode (buffer, true, dTag1);
            vlist.Add(element);
        }
        // Sized to the exact item count, so an empty sequence gives a zero-length array rather
        // than null.
        elements = new CrlOcspRef [vlist.Count];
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

		if (explicitTagging) {
			codeLength += buffer.EncodeTagAndLength  (Asn1Tag.SEQUENCE, 
			                                         codeLength); 
		}
        return codeLength;
    }

    public override void Print (System.IO.TextWriter _out,
                                System.String _varName, int _level)
    {
        // Items print at the caller's level without braces, named from the caller's name plus the
        // index, e.g. refs becomes refs[0], refs[1].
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
