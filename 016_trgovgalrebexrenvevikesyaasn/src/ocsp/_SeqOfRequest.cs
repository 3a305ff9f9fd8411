/*
 * Wraps a SEQUENCE OF Request in an array and converts it to and from BER. Decoding reads Request
 * elements one after another until the enclosing contents run out, then copies them into an array
 * sized to the count. Encoding writes the array back to front and then the header, so element
 * order is kept in the output.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {

using Asn1BerDecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1BerDecodeContext = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1DecodeBuffer = Com.Objsys.Asn1.Runtime.Asn1DecodeBuffer;
using Asn1EncodeBuffer = Com.Objsys.Asn1.Runtime.Asn1EncodeBuffer;
using Asn1Exception = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1InvalidLengthException = Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException;
using Asn1MissingRequiredException = Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException;
using Asn1Null = Com.Objsys.Asn1.Runtime.Asn1Null;
using Asn1Object = Com.Objsys.Asn1.Runtime.Asn1Object;
using Asn1OpenType = Com.Objsys.Asn1.Runtime.Asn1OpenType;
using Asn1RuntimeException = Com.Objsys.Asn1.Runtime.Asn1RuntimeException;
using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1Util = Com.Objsys.Asn1.Runtime.Asn1Util;
using IntHolder = Com.Objsys.Asn1.Runtime.IntHolder;

public class _SeqOfRequest : Asn1Type {
    static _SeqOfRequest()
    {
        Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public Request[]  elements;

    public _SeqOfRequest()
    {
	    // A null array here makes getLength and Encode throw, so one must be assigned before
	    // either is used.
	    elements = null;
    }

    public _SeqOfRequest(int numRecords)
    {
	    // Allocates numRecords empty slots. For example, 2 gives two null entries that need
	    // Request objects before encoding.
	    this.elements = new Request[numRecords];
    }

    public _SeqOfRequest(Request[] elements_)
    {
	    this.elements = elements_;
    }

    public int getLength()
    {
	    return elements.Length;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
	    int bufferLength = explicitTagging ?
		    MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

	    System.Collections.ArrayList elemList = new System.Collections.ArrayList();
	    Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, bufferLength);
	    while (!context.Expired())
	    {
		    Request element;
		    element = new Request();
		    // Each Request matches its own tag and length because explicit tagging is passed.
		    element.Decode(buffer, true, 0);
		    elemList.Add(element);
	    }

	    this.elements = new Request[elemList.Count];
	    // Asn1Util.ToArray fills the freshly sized array from the list.
	    Asn1Util.ToArray(elemList, elements);
    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
	    int totelmtlen = 0;
	    for (int i = elements.Length-1 ; i >= 0 ; i--) {
		    int elemlen;
		    elemlen = elements[i].Encode(buffer, true);
		    totelmtlen += elemlen;
	    }
	    if (explicitTagging) {
		    // TBSRequest encodes this list with explicit tagging, so in that case the SEQUENCE
		    // header comes from this line.
		    totelmtlen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totelmtlen);
	    }

	    return totelmtlen;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
	    // Elements print at the caller's level under names like list.elements[0], with no
	    // enclosing header or braces.
	    if (elements != null)
	    {
		    for (int a = 0; a < elements.Length; a++)
		    {
			    string newName = _varName + ".elements[" + a + "]";
			    elements[a].Print(_out, newName, _level);
		    }
	    }
    }

	} // End of class _SeqOfRequest
}
