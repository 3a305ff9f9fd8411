/*
 * Holds one ASN.1 subtree entry: a required GeneralName base plus optional non-negative integer
 * minimum and maximum, and converts it to and from BER through the Asn1Type overrides. Init sets
 * the defaults (minimum 0, the others null). Both the no-arg constructor and Decode start from
 * these defaults, so a decoded value with no minimum element reads as 0. Encode leaves out a
 * minimum of 0 and a null maximum and writes fields back to front; Decode reads them front to back
 * and rejects negative bounds.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class GeneralSubtree:Asn1Type {

	/// <summary>
	/// Runs once before the type is first used and passes _ImplicitValues._rtkey to
	/// Asn1Type.SetKey2.
	/// </summary>
	static GeneralSubtree() {
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	public GeneralSubtree() {
		Init();
	}
	
	public GeneralSubtree(GeneralName base__,Asn1Integer minimum_,Asn1Integer maximum_) {
		base_ = base__;
		minimum = minimum_ ;
		maximum = maximum_ ;
	}
	
	/// <summary>
	/// Leaves maximum at its default null, so Encode omits it; minimum gets the value 0, which
	/// Encode also omits.
	/// </summary>
	public GeneralSubtree(GeneralName base__) {
		base_ = base__;
		minimum = new Asn1Integer(0);
	}
	
	public GeneralSubtree(GeneralName base__,long minimum_,long maximum_) {
		base_ = base__;
		minimum = new Asn1Integer(minimum_);
		maximum = new Asn1Integer(maximum_);
	}
	
	public GeneralName base_;
	public Asn1Integer minimum;
	public Asn1Integer maximum;
	
	public void Init() {
		base_ = null;
		minimum = new Asn1Integer(0);
		maximum = null;
	}
	
	/// <summary>
	/// Compares field by field: a field matches when both sides are null, or when the left side's
	/// Equals accepts the right side. Two instances with all fields null are therefore equal.
	/// </summary>
	public override bool Equals(Object obj) {
		if (this == obj)
			return true;
		if(!(obj is GeneralSubtree)) return false;
		GeneralSubtree temp = (GeneralSubtree) obj;
		if (this.base_ == null) {
			if (temp.base_ != null) return false;
		}
		else {
			if (!this.base_.Equals(temp.base_))return false;
		}
		if (this.minimum == null) {
			if (temp.minimum != null) return false;
		}
		else {
			if (!this.minimum.Equals(temp.minimum))return false;
		}
		if (this.maximum == null) {
			if (temp.maximum != null) return false;
		}
		else {
			if (!this.maximum.Equals(temp.maximum))return false;
		}
		return true;
	}
	
	/// <summary>
	/// Starts at 1 and folds each non-null field in with multiplier 31. For example, with only
	/// base_ set and its hash 5, the result is 31*1+5 = 36; with all fields null it stays 1.
	/// </summary>
	public override int GetHashCode() {
		int result1 = 1;
		if (this.base_ != null)
			result1 = 31 * result1 + this.base_.GetHashCode();
		if (this.minimum != null)
			result1 = 31 * result1 + this.minimum.GetHashCode();
		if (this.maximum != null)
			result1 = 31 * result1 + this.maximum.GetHashCode();
		return result1;
	}
	
	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
		// With explicit tagging, the outer SEQUENCE tag is matched here and its length is used;
		// otherwise the caller supplies the content length.
		int expDataLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
		// Resets to the defaults before reading, so fields absent from the input keep minimum 0
		// and maximum null.
		Init();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer,
		expDataLen);
		IntHolder lenHolder = new IntHolder();
		if (!context.Expired()) {
		bool cont4=false;
		Asn1Tag tag4 = buffer.PeekTag();
		// The base element must carry one of nine context-specific tags from 0 to 8: constructed
		// for 0, 3, 4 and 5, primitive for the rest. Any other tag, or empty content, raises a
		// missing-required error.
		if (tag4.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 0) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.PRIM, 1) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.PRIM, 2) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 3) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 4) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.CONS, 5) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.PRIM, 6) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.PRIM, 7) ||
		    tag4.Equals(Asn1Tag.CTXT, Asn1Tag.PRIM, 8)) {
			cont4 = true;
		}
		if (cont4) {
			this.base_ = new GeneralName();
			 // Decoded with explicit tagging so that GeneralName reads its own context tag from
			 // the buffer.
			 this.base_.Decode(buffer, true, lenHolder.mValue);
		}
		else {
			throw new Asn1MissingRequiredException(buffer);
		}
		}
		else {
			throw new Asn1MissingRequiredException(buffer);
		}
		// Minimum is optional under primitive [0] and is decoded with implicit tagging using the
		// length just matched; a negative value is rejected.
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 0, lenHolder, true)) {
			minimum = new Asn1Integer();
			 minimum.Decode(buffer, false, lenHolder.mValue);

			if (minimum.mValue < 0) {
				throw new Asn1ConsVioException(ja.jd.ay(),minimum.mValue);
			}
		}
		// Maximum is optional under primitive [1], decoded the same way, and a negative value is
		// likewise rejected.
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 1, lenHolder, true)) {
			maximum = new Asn1Integer();
			 maximum.Decode(buffer, false, lenHolder.mValue);

			if (maximum.mValue < 0) {
				throw new Asn1ConsVioException(ja.jd.aZ(),maximum.mValue);
			}
		}
	}
	
	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
		int encodedLength = 0, len;
		
		// Fields are written in reverse order (maximum, minimum, base), and each tag and length
		// comes after its content, because the buffer builds the output from the end.
		if (maximum != null) {
			if (maximum.mValue < 0) {
				throw new Asn1ConsVioException(ja.jd.aZ(),maximum.mValue);
			}
			len = maximum.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 1, len);
			encodedLength += len;
		}
		// A minimum equal to 0 is left out of the encoding, which matches Decode's default of 0
		// when the [0] element is absent.
		if (!(this.minimum.Equals(0L))) {
		    if (minimum.mValue < 0) {
				throw new Asn1ConsVioException(ja.jd.ay(),minimum.mValue);
			}
			len = minimum.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 0, len);
			encodedLength += len;
		}
		len = this.base_.Encode(buffer, true);
		encodedLength += len;
		if (explicitTagging) {
			// The SEQUENCE header covers everything encoded above; for example, 12 content bytes
			// give a total of 12 plus the header size.
			encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
		}
		return encodedLength;
	}
	
	/// <summary>
	/// Writes the variable-name line, then each non-null field one indent level deeper, then a
	/// closing line at the original level.
	/// </summary>
	public override void Print(TextWriter _out, String _varName, int _level) {
		Indent(_out, _level);
		_out.WriteLine(_varName + ja.jd.A());
		if (base_ != null) {
		    base_.Print(_out, ja.jd.az(), _level+1);
		}
		if (minimum != null) {
		    minimum.Print(_out, ja.jd.BA(), _level+1);
		}
		if (maximum != null) {
		    maximum.Print(_out, ja.jd.Ba(), _level+1);
		}
		Indent(_out, _level);
		_out.WriteLine(ja.jd.b());
	}
}
} // end namespace
