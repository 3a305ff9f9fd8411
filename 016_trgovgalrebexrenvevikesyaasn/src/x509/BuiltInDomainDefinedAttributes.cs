/*
 * Holds a SEQUENCE OF BuiltInDomainDefinedAttribute values as a plain array and converts it to and
 * from BER through the Asn1Type runtime. Decode fills the array from a buffer and Encode writes it
 * back, and both hold the count to one to four elements. Equals and GetHashCode work element by
 * element.
 */
using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class BuiltInDomainDefinedAttributes : Asn1Type {
		static BuiltInDomainDefinedAttributes() {
			SetKey2( _ExplicitValues._rtkey);
		}
		public BuiltInDomainDefinedAttribute[] elements;

		/*
 * Constructor 
 */

		public BuiltInDomainDefinedAttributes() 
		{
			 elements = null;
		}
		/*
 * Constructor 
 */

		public BuiltInDomainDefinedAttributes(int numRecords) 
		{
			 // Each slot starts null and must be filled before Encode, which calls Encode on every
			 // element without a null check.
			 elements = new BuiltInDomainDefinedAttribute[numRecords];
		}
		/*
 * Constructor 
 */

		public BuiltInDomainDefinedAttributes(BuiltInDomainDefinedAttribute[] elements_) 
		{
			 // Keeps the caller's array reference as it is, so later changes to that array show
			 // through this object.
			 elements = elements_;
		}

		public int getLength() {
			return elements.Length;
		}
/*
 * Sequence-of Equals method 
 */

		public override bool Equals(System.Object obj) 
		{
			if (this == obj) return true;
			if (! (obj is BuiltInDomainDefinedAttributes)) return false;
			BuiltInDomainDefinedAttribute[] lhs = this.elements, rhs = ((BuiltInDomainDefinedAttributes)obj).elements;
			if (lhs == null && rhs != null) return false;
			if (lhs != null && rhs == null) return false;
			if (lhs == null && rhs == null) return true;
			if (lhs.Length != rhs.Length) return false;
			// Elements are compared position by position. Two nulls at the same index match and a
			// single null does not; otherwise the element's own Equals decides.
			for (int i = 0; i < lhs.Length; i++) {
				if (lhs[i] == null && rhs[i] != null) return false;
				if (rhs[i] == null && lhs[i] != null) return false;
				if ((lhs[i] != null) || (rhs[i] != null)) {
					if (! lhs[i].Equals(rhs[i])) return false;
				}
			}
			return true;
		}

		/*
 * hashCode() method 
 */

	public override int GetHashCode() {
		int _hashCode=1;
		if (elements != null) {
			for (int i = 0; (i < elements.Length); i++) {
				if (elements[i] != null) {
					// Null elements add nothing. For two elements with hashes 7 and 9 the result
					// is 31*(31*1+7)+9 = 1187.
					_hashCode = 31 * _hashCode + elements[i].GetHashCode();
				}
			}
		}
		return _hashCode;
	}

	/* 
 * Decode method 
 */

		public override void Decode(Asn1BerDecodeBuffer buffer,
	 bool explicitTagging, int implicitLength)

		  {
			int length = explicitTagging ?
				MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			{
			ArrayList dl = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, length);
			BuiltInDomainDefinedAttribute element;
				int elementIndex = 0;

			// The context expires once the bytes covered by the sequence length are used up, so
			// every element inside is read and nothing past it.
			while (!context.Expired()) {
					element = new BuiltInDomainDefinedAttribute();
					element.Decode(buffer, true, elementIndex);
					dl.Add(element);
			}
			elements = new BuiltInDomainDefinedAttribute[dl.Count];
			 ArrayList tmpList=dl;
			 object[] tmpArray= elements;
			 Asn1Util.ToArray(tmpList, tmpArray);
		}
			// The size rule is checked only after the whole list is read. An empty sequence throws
			// with count 0, and a five-element one throws with count 5.
			if ((elements.Length < 1) || 
				(elements.Length > 4)) {
				throw new Asn1ConsVioException("elements",elements.Length);
			}
		}

	/* 
 * Encode method 
 */

	public override int Encode (Asn1BerEncodeBuffer buffer,
		bool explicitTagging) {
		int totalEncodedLength = 0;
		if ((elements.Length < 1) ||
			(elements.Length > 4)) {
			throw new Asn1ConsVioException("elements",elements.Length);
		}
		{
			int encodedLength;
		// Elements are written last to first because each tag and length is added after its
		// contents. The buffer therefore fills from the back, and the output comes out in field
		// order.
		for (int i =  elements.Length - 1; (i >= 0); i--) {
			encodedLength = elements[i].Encode(buffer, true);
			totalEncodedLength += encodedLength;
		}
		}

		if (explicitTagging) {
			totalEncodedLength += buffer.EncodeTagAndLength(
				Asn1Tag.SEQUENCE,
				totalEncodedLength);
		}
		return totalEncodedLength;
	}

	/* 
 * Print method 
 */

	public override void Print(TextWriter _out, string _varName,
		int _level) {
		if (elements != null) {
		for (int i =0; (i < elements.Length); i++) {
			String elementName = _varName + "[" + i.ToString() + "]";
			elements[i].Print(_out, elementName, _level);
		}
		}
	}
}
}
