/*
 * Represents a non-empty SEQUENCE of PolicyMappings_element entries and moves it between objects
 * and BER. Decoding reads entries in a loop bounded by the SEQUENCE length, copies them from a
 * growable list into the fixed elements array, and enforces a minimum of one entry. Encoding emits
 * the entries in reverse order and then, if asked, prefixes the SEQUENCE tag and length. Equality
 * and hashing depend only on the contents of elements.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;

using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class PolicyMappings : Asn1Type {
	    public PolicyMappings_element[] elements;

	    static PolicyMappings() {
	        SetKey2(_ImplicitValues._rtkey);
	    }
	    public PolicyMappings() {
	      elements = null;
	    }
	    /// <summary>
	    /// Yields an array of null slots; Encode cannot succeed until every slot is assigned.
	    /// </summary>
	    public PolicyMappings(int numRecords) {
	      elements = new PolicyMappings_element[numRecords];
	    }
	    public PolicyMappings(PolicyMappings_element[] elements_) {
	      elements = elements_;
	    }

	    public int getLength() {
	        return elements.Length;
	    }

	    /// <summary>
	    /// A same-reference check comes first. After that, two null arrays are equal, and otherwise
	    /// entries are matched position by position, with null matching only null.
	    /// </summary>
	    public override bool Equals(object obj) {
	        if (this == obj) { return true; }
	        if (!(obj is PolicyMappings)) {
	            return false;
	        }
	        PolicyMappings_element[] _other = ((PolicyMappings)obj).elements;
	        if (elements == null && _other != null) { return false; }
	        if (elements != null && _other == null) { return false; }
	        if (elements == null && _other == null) { return true; }
	        if (elements.Length != _other.Length) { return false; }
	        for (int _i = 0; _i < elements.Length; _i++) {
	            if (elements[_i] == null && _other[_i] != null) { return false; }
	            if (_other[_i] == null && elements[_i] != null) { return false; }
	            if (_other[_i] != null || elements[_i] != null) {
	              if (!(elements[_i].Equals(_other[_i]))) { return false; }
	            }
	        }
	        return true;
	    }

	    /// <summary>
	    /// Starts at 1 and folds in each non-null entry's hash multiplied by 31; a null array, an
	    /// empty one, and one holding only nulls all hash to 1.
	    /// </summary>
	    public override int GetHashCode() {
	      int _result = 1;
	        if (elements != null) {
	          for (int _idx = 0; _idx < elements.Length; _idx++) {
	              if (elements[_idx] != null) { _result = 31 * _result + elements[_idx].GetHashCode(); }
	          }
	        }
	      return _result;
	    }

	    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
	        int implicitLength_ = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
	        ArrayList dynamicList = new ArrayList();
	        // The context tracks how many bytes of the implicitLength_ content remain, so the loop
	        // ends exactly at that boundary.
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLength_);
	        PolicyMappings_element element;
	        int _i_ = 0;
	        while (!context.Expired()) {
	            element = new PolicyMappings_element();
	            element.Decode(buffer, true, _i_);
	            dynamicList.Add(element);
	        }
	        elements = new PolicyMappings_element[dynamicList.Count];
	        ArrayList src_ = dynamicList;
	        Object[] dest_ = elements;
	        Asn1Util.ToArray(src_, dest_);
	        if (elements.Length < 1) { throw new Asn1ConsVioException(ja.jd.h(), elements.Length); }
	    }

	    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
	        int totalEncodedLength = 0;
	        // The length check runs before anything is written, so a zero-length array throws and
	        // leaves the buffer untouched.
	        if (elements.Length < 1) { throw new Asn1ConsVioException(ja.jd.h(), elements.Length); }
	        int elementLength;
	        for (int _i = elements.Length - 1; _i >= 0; _i--) {
	            elementLength = elements[_i].Encode(buffer, true);
	            totalEncodedLength += elementLength;
	        }

	        if (explicitTagging) {
	            // The header's length counts only the entries' bytes, and the header's own size is
	            // then added to the returned total.
	            totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
	        }
	        return totalEncodedLength;
	    }

	    /// <summary>
	    /// Prints nothing when elements is null; otherwise each entry is printed under a name built
	    /// from _varName and its index.
	    /// </summary>
	    public override void Print(TextWriter _out, string _varName, int _level) {
	        if (elements != null) {
	            for (int _i = 0; _i < elements.Length; _i++) {
	                string _elementName = _varName + ja.jd.I() + _i + ja.jd.i();
	                elements[_i].Print(_out, _elementName, _level);
	            }
	        }
	    }
	}
}
