/*
 * Represents a SEQUENCE OF RelativeDistinguishedName held in a public array. Decode collects
 * elements until the enclosing length is used up, then copies them into an array of exactly that
 * size. Encode walks the array from last to first, because each element's bytes are placed in
 * front of those written earlier, then adds the SEQUENCE tag and the summed length. Equals and
 * GetHashCode work element by element, so equal contents in the same order compare equal.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class RDNSequence : Asn1Type {
	/// <summary>
	/// Null until it is set or decoded; the count constructor creates empty slots that must be
	/// filled before encoding.
	/// </summary>
	public RelativeDistinguishedName []elements;

	static RDNSequence() {
		Asn1Type.SetKey2(_ExplicitValues._rtkey);
	}

	public RDNSequence() {
		elements = null;
	}

	public RDNSequence(int numRecords) {
		elements = new RelativeDistinguishedName[numRecords];
	}

	public RDNSequence(RelativeDistinguishedName []elements_) {
		elements = elements_;
	}

 public int getLength(){
	 return elements.Length;
 }

	/// <summary>
	/// Two null arrays are equal; otherwise the lengths must match, and each position must be null
	/// in both or equal by the element's Equals.
	/// </summary>
	public override bool Equals(Object obj) {
		if (this == obj)
			return true;
		if (!(obj is RDNSequence))
			return false;

		RelativeDistinguishedName [] tmp = ((RDNSequence)obj).elements;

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

	/// <summary>
	/// Null slots are skipped. Example with element hashes 5 and 7: 31*1+5=36, then 31*36+7=1123.
	/// </summary>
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
		// With explicit tagging the SEQUENCE tag is matched and its length is taken from it;
		// otherwise the caller supplies the length it already read.
		if (explicitTagging)
			decodeLen = Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
		else decodeLen = implicitLength;

		System.Collections.ArrayList list_elements_ = new System.Collections.ArrayList();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, decodeLen);
		RelativeDistinguishedName element_;

		int i = 0;
		// The context expires once decodeLen bytes have been consumed, which ends the loop; an
		// empty SEQUENCE gives a zero-length array.
		while (! context.Expired()) {
			element_ = new RelativeDistinguishedName();

			element_.Decode(buffer, true, i);
			list_elements_.Add(element_);
		}

		elements = new RelativeDistinguishedName[list_elements_.Count];
		Asn1Util.ToArray(list_elements_, elements);
	}

	public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int encodedLength = 0;

		// The tag and length are written after the contents, so the buffer fills from the end, and
		// writing last to first leaves the elements in array order.
		for (int i = elements.Length - 1; i >= 0; i--) {
			int encodeLen;

			encodeLen = elements[i].Encode(buffer, true);
			encodedLength += encodeLen;
		}

		if (explicitTagging) {
			encodedLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedLength);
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
