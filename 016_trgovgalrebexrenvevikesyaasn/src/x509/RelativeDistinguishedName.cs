/*
 * Represents a SET OF AttributeTypeAndValue, held in a public array, that must contain at least
 * one element. Decode gathers elements until the SET's length is used up, then rejects an empty
 * result. Encode writes the set in DER form: each element is first encoded alone into a scratch
 * DER buffer, the resulting byte strings are sorted, and the sorted bytes go to the caller's
 * buffer. The output order therefore follows the encodings, not the array. Equals and GetHashCode
 * work element by element in array order.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class RelativeDistinguishedName : Asn1Type {
	public AttributeTypeAndValue []elements;

	static RelativeDistinguishedName() {
		Asn1Type.SetKey2(_ExplicitValues._rtkey);
	}

	public RelativeDistinguishedName() {
		elements = null;
	}

	public RelativeDistinguishedName(int numRecords) {
		elements = new AttributeTypeAndValue[numRecords];
	}

	public RelativeDistinguishedName(AttributeTypeAndValue []elements_) {
		elements = elements_;
	}

	/// <summary>
	/// Null arrays are equal; otherwise length and each position are compared, so array order
	/// matters here even though encoding sorts the elements.
	/// </summary>
	public override bool Equals(Object obj) {
		if (this == obj)
			return true;
		if (!(obj is RelativeDistinguishedName))
			return false;

		AttributeTypeAndValue [] tmp = ((RelativeDistinguishedName)obj).elements;

		if ((elements == null) && (tmp != null))
			return false;
		if ((elements != null) && (tmp == null))
			return false;
		if ((elements == null) && (tmp == null))
			return true;
		if (elements.Length != tmp.Length)
			return false;

		for (int i = 0; i < elements.Length; i++) {
			if ((elements[i] == null) && (tmp[i] != null))
				return false;
			if ((tmp[i] == null) && (elements[i] != null))
				return false;
			if ((tmp[i] != null) || (elements[i] != null)) {
				if (! elements[i].Equals(tmp[i]))
					return false;
			}
		}
		return true;
	}

	public override int GetHashCode() {
		int result = 1;
		if (elements != null) {
		       for (int i = 0; i < elements.Length; i++) {
		               if (elements[i] != null)
		                       result = 31 * result + elements[i].GetHashCode();
		       }
		}
       return result;
	}

	public override void Decode(Asn1BerDecodeBuffer buffer,
		bool explicitTagging, int implicitLength) {
		int decodeLen = 0;
		if (explicitTagging)
			decodeLen = Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SET);
		else decodeLen = implicitLength;

		System.Collections.ArrayList list_elements_ = new System.Collections.ArrayList();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, decodeLen);
		AttributeTypeAndValue element_;

		int i = 0;
		while (! context.Expired()) {
			element_ = new AttributeTypeAndValue();

			element_.Decode(buffer, true, i);
			list_elements_.Add(element_);
		}

		elements = new AttributeTypeAndValue[list_elements_.Count];
		Asn1Util.ToArray(list_elements_, elements);

		// Checked after decoding, so an empty SET throws with length 0.
		if ((elements.Length < 1)) {
			throw new Asn1ConsVioException(ja.jd.h(),
				 elements.Length);
		}
	}

	public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int encodedLength = 0;

		// The same minimum of one element is enforced before any bytes are written.
		if ((elements.Length < 1)) {
			throw new Asn1ConsVioException(ja.jd.h(),
				 elements.Length);
		}

		int encodeLen;
		// The caller's buffer is set aside while each element is encoded alone into a fresh DER
		// buffer; MsgCopy captures that element's bytes, and Reset empties the scratch buffer for
		// the next element.
		Asn1BerEncodeBuffer origbuffer = buffer;
		buffer = new Asn1DerEncodeBuffer();
		Asn1OctetString []orderedStrings = new Asn1OctetString[elements.Length];
		for (int i = elements.Length - 1; i >= 0; i--) {
			encodeLen = elements[i].Encode(buffer, true);
			encodedLength += encodeLen;
			orderedStrings[i] = new Asn1OctetString(buffer.MsgCopy);
			buffer.Reset();
		}
		buffer = origbuffer;

		// Sorting the encoded elements gives the DER order for SET OF, ascending by encoding,
		// using the comparison that Asn1OctetString defines.
		Array.Sort(orderedStrings);
		// Writing last to first into the original buffer puts the smallest encoding first. With
		// tagging off, each copy writes only its bytes, so the total equals encodedLength summed
		// above.
		for (int i = elements.Length - 1; i >= 0; i--) {
			orderedStrings[i].Encode(buffer, false);
		}

		if (explicitTagging) {
			encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SET, encodedLength);
		}

		return encodedLength;
	}

	public override void Print(System.IO.TextWriter _out, String _varName, int _level)
	{
		if (elements != null) {
			for (int i = 0; i < elements.Length; i++) {
				String _arrayVarName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
				elements[i].Print(_out, _arrayVarName, _level);
			}
		}
	}
}
}
