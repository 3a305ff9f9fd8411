/*
 * Holds a SEQUENCE of PolicyQualifierInfo values and converts it to and from BER through the Asn1
 * runtime. Decode collects entries until the enclosing length is used up and then fixes them into
 * the elements array. Encode walks that array backwards and adds the SEQUENCE header only when
 * explicit tagging is requested. Both directions reject an empty sequence with
 * Asn1ConsVioException, and Equals and GetHashCode work entry by entry.
 */
using System;
using System.Collections;
using System.Linq;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class PolicyInformation_policyQualifiers : Asn1Type {
	    public PolicyQualifierInfo[] elements;

	    static PolicyInformation_policyQualifiers() {
	        SetKey2(_ImplicitValues._rtkey);
	    }
	    public PolicyInformation_policyQualifiers() {
	      elements = null;
	    }
	    /// <summary>
	    /// Leaves every slot null; each slot must be assigned before Encode, which calls Encode on
	    /// every entry.
	    /// </summary>
	    public PolicyInformation_policyQualifiers(int numRecords) {
	      elements = new PolicyQualifierInfo[numRecords];
	    }
	    public PolicyInformation_policyQualifiers(PolicyQualifierInfo[] elements_) {
	      elements = elements_;
	    }
	    public int getLength() {
	        return elements.Length;
	    }

	    /// <summary>
	    /// Two null arrays count as equal; otherwise the lengths must match, and each pair of
	    /// entries must be both null or Equal.
	    /// </summary>
	    public override bool Equals(object obj) {
	        if (this == obj) { return true; }
	        if (!(obj is PolicyInformation_policyQualifiers)) {
	            return false;
	        }
	        PolicyQualifierInfo[] _other = ((PolicyInformation_policyQualifiers)obj).elements;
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
	    /// Null entries are skipped, so they leave the hash unchanged; for two entries hashing to 5
	    /// and 7 the result is 31*(31*1+5)+7 = 1123.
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

	    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength){
	        // With explicit tagging, the SEQUENCE tag is matched and its content length is read
	        // from the buffer; otherwise the caller supplies that length.
	        int implicitLength_ = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
	        ArrayList dynamicList = new ArrayList();
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implicitLength_);
	        PolicyQualifierInfo element;
	        int _i_ = 0;
	        while (!context.Expired()) {
	            element = new PolicyQualifierInfo();
	            element.Decode(buffer, true, _i_);
	            dynamicList.Add(element);
	        }
	        elements = new PolicyQualifierInfo[dynamicList.Count];
	        ArrayList src_ = dynamicList;
	        Object[] dest_ = elements;
	        Asn1Util.ToArray(src_, dest_);
	        // The at-least-one rule is checked only after all entries are read, so an empty
	        // SEQUENCE is consumed from the buffer and then throws.
	        if (elements.Length < 1) { throw new Asn1ConsVioException(ja.jd.h(), elements.Length); }
	    }

	    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
	        int totalEncodedLength = 0;
	        if (elements.Length < 1) { throw new Asn1ConsVioException(ja.jd.h(), elements.Length); }
	        int elementLength;
	        // Entries are encoded from last to first, and the running total becomes the content
	        // length written into the SEQUENCE header.
	        for (int _i = elements.Length - 1; _i >= 0; _i--) {
	            elementLength = elements[_i].Encode(buffer, true);
	            totalEncodedLength += elementLength;
	        }

	        if (explicitTagging) {
	            totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
	        }
	        return totalEncodedLength;
	    }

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
