/*
 * Models a structure of six optional parts: a distribution point name, a set of reason flags, and
 * four flags that default to false. It converts this structure to and from BER. Init supplies the
 * defaults (flags false, the other two parts null), which the no-arg constructor and the start of
 * Decode both use, so elements missing from the input keep them. Decode reads context tags [0] to
 * [5] in order, each optional, and checks that every element consumed exactly its stated length.
 * Encode writes the elements back to front and skips false flags and null parts, so defaults never
 * appear in the output.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class IssuingDistributionPoint:Asn1Type {

	static IssuingDistributionPoint() {
		Asn1Type.SetKey2(_ImplicitValues._rtkey);
	}
	
	/// <summary>
	/// Starts from the same defaults Decode uses, so a new instance encodes to an empty SEQUENCE.
	/// </summary>
	public IssuingDistributionPoint() {
		Init();
	}
	
	/// <summary>
	/// Takes each part as an already built ASN.1 object; the bool overload below wraps plain values
	/// instead.
	/// </summary>
	public IssuingDistributionPoint(DistributionPointName distributionPoint_,Asn1Boolean onlyContainsUserCerts_,Asn1Boolean onlyContainsCACerts_,ReasonFlags onlySomeReasons_,Asn1Boolean indirectCRL_,Asn1Boolean onlyContainsAttributeCerts_) {
		distributionPoint = distributionPoint_ ;
		onlyContainsUserCerts = onlyContainsUserCerts_ ;
		onlyContainsCACerts = onlyContainsCACerts_ ;
		onlySomeReasons = onlySomeReasons_ ;
		indirectCRL = indirectCRL_ ;
		onlyContainsAttributeCerts = onlyContainsAttributeCerts_ ;
	}
	
	/// <summary>
	/// Wraps each bool in a new Asn1Boolean, so every flag is non-null; distributionPoint and
	/// onlySomeReasons are stored as given and may be null.
	/// </summary>
	public IssuingDistributionPoint(DistributionPointName distributionPoint_,bool onlyContainsUserCerts_,bool onlyContainsCACerts_,ReasonFlags onlySomeReasons_,bool indirectCRL_,bool onlyContainsAttributeCerts_) {
		distributionPoint = distributionPoint_ ;
		onlyContainsUserCerts = new Asn1Boolean(onlyContainsUserCerts_);
		onlyContainsCACerts = new Asn1Boolean(onlyContainsCACerts_);
		onlySomeReasons = onlySomeReasons_ ;
		indirectCRL = new Asn1Boolean(indirectCRL_);
		onlyContainsAttributeCerts = new Asn1Boolean(onlyContainsAttributeCerts_);
	}
	
	public DistributionPointName distributionPoint;
	public Asn1Boolean onlyContainsUserCerts;
	public Asn1Boolean onlyContainsCACerts;
	public ReasonFlags onlySomeReasons;
	public Asn1Boolean indirectCRL;
	public Asn1Boolean onlyContainsAttributeCerts;
	
	public void Init() {
		distributionPoint = null;
		onlyContainsUserCerts = new Asn1Boolean(false);
		onlyContainsCACerts = new Asn1Boolean(false);
		onlySomeReasons = null;
		indirectCRL = new Asn1Boolean(false);
		onlyContainsAttributeCerts = new Asn1Boolean(false);
	}
	
	/// <summary>
	/// Compares all six parts in field order, treating two nulls as equal and otherwise deferring
	/// to the left field's Equals.
	/// </summary>
	public override bool Equals(Object obj) {
		if (this == obj)
			return true;
		if(!(obj is IssuingDistributionPoint)) return false;
		IssuingDistributionPoint temp = (IssuingDistributionPoint) obj;
		if (this.distributionPoint == null) {
			if (temp.distributionPoint != null) return false;
		}
		else {
			if (!this.distributionPoint.Equals(temp.distributionPoint))return false;
		}
		if (this.onlyContainsUserCerts == null) {
			if (temp.onlyContainsUserCerts != null) return false;
		}
		else {
			if (!this.onlyContainsUserCerts.Equals(temp.onlyContainsUserCerts))return false;
		}
		if (this.onlyContainsCACerts == null) {
			if (temp.onlyContainsCACerts != null) return false;
		}
		else {
			if (!this.onlyContainsCACerts.Equals(temp.onlyContainsCACerts))return false;
		}
		if (this.onlySomeReasons == null) {
			if (temp.onlySomeReasons != null) return false;
		}
		else {
			if (!this.onlySomeReasons.Equals(temp.onlySomeReasons))return false;
		}
		if (this.indirectCRL == null) {
			if (temp.indirectCRL != null) return false;
		}
		else {
			if (!this.indirectCRL.Equals(temp.indirectCRL))return false;
		}
		if (this.onlyContainsAttributeCerts == null) {
			if (temp.onlyContainsAttributeCerts != null) return false;
		}
		else {
			if (!this.onlyContainsAttributeCerts.Equals(temp.onlyContainsAttributeCerts))return false;
		}
		return true;
	}
	
	/// <summary>
	/// Uses the same 31-multiplier fold in the same field order as Equals, starting at 1 and
	/// skipping nulls. For example, two set fields with hashes a and b give 31*(31+a)+b.
	/// </summary>
	public override int GetHashCode() {
		int result1 = 1;
		if (this.distributionPoint != null)
			result1 = 31 * result1 + this.distributionPoint.GetHashCode();
		if (this.onlyContainsUserCerts != null)
			result1 = 31 * result1 + this.onlyContainsUserCerts.GetHashCode();
		if (this.onlyContainsCACerts != null)
			result1 = 31 * result1 + this.onlyContainsCACerts.GetHashCode();
		if (this.onlySomeReasons != null)
			result1 = 31 * result1 + this.onlySomeReasons.GetHashCode();
		if (this.indirectCRL != null)
			result1 = 31 * result1 + this.indirectCRL.GetHashCode();
		if (this.onlyContainsAttributeCerts != null)
			result1 = 31 * result1 + this.onlyContainsAttributeCerts.GetHashCode();
		return result1;
	}
	
	public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
		// With explicit tagging, the outer SEQUENCE tag is matched here and supplies the length;
		// otherwise the caller passes it in.
		int expDataLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
		// Calls Init first, so any of [0] to [5] missing from the input keeps its default.
		Init();
		Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer,
		expDataLen);
		IntHolder lenHolder = new IntHolder();
		// [0] is constructed and holds the distribution point name. Each element below is decoded
		// only when MatchElemTag reports its tag, and the elements are tried in tag order.
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.CONS, 0, lenHolder, true)) {
			// The bytes consumed are measured from here. If the nested decode used more or fewer
			// bytes than the element's length states, the element is rejected, except when the
			// held length is -9999.
			int startLength1 = buffer.ByteCount;
		distributionPoint = new DistributionPointName();
		 distributionPoint.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength1 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
		// Flags [1], [2], [4] and [5] are primitive booleans decoded with implicit tagging, each
		// under the same length check.
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 1, lenHolder, true)) {
			int startLength2 = buffer.ByteCount;
			onlyContainsUserCerts = new Asn1Boolean();
			 onlyContainsUserCerts.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength2 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 2, lenHolder, true)) {
			int startLength3 = buffer.ByteCount;
			onlyContainsCACerts = new Asn1Boolean();
			 onlyContainsCACerts.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength3 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
		// [3] holds the reason flags as a primitive value and is checked for length the same way.
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 3, lenHolder, true)) {
			int startLength4 = buffer.ByteCount;
			onlySomeReasons = new ReasonFlags();
			 onlySomeReasons.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength4 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 4, lenHolder, true)) {
			int startLength5 = buffer.ByteCount;
			indirectCRL = new Asn1Boolean();
			 indirectCRL.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength5 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
		if (context.MatchElemTag(Asn1Tag.CTXT, Asn1Tag.PRIM, 5, lenHolder, true)) {
			int startLength6 = buffer.ByteCount;
			onlyContainsAttributeCerts = new Asn1Boolean();
			 onlyContainsAttributeCerts.Decode(buffer, false, lenHolder.mValue);

			if ((buffer.ByteCount - startLength6 != (lenHolder.mValue)) && (lenHolder.mValue != -9999)) {
				throw new Asn1InvalidLengthException();
			}
		}
	}
	
	/// <summary>
	/// Elements are encoded in reverse tag order, from [5] down to [0], with each tag and length
	/// written after its content, because the buffer fills from the end.
	/// </summary>
	public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
		int encodedLength = 0, len;
		
		// A flag equal to false is omitted, and Decode restores it through Init's false. For
		// example, if only indirectCRL is true, the output holds just the [4] element.
		if (!(this.onlyContainsAttributeCerts.Equals(false))) {
			len = this.onlyContainsAttributeCerts.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 5, len);
			encodedLength += len;
		}
		if (!(this.indirectCRL.Equals(false))) {
			len = this.indirectCRL.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 4, len);
			encodedLength += len;
		}
		// The reason flags are omitted when null and are otherwise tagged as primitive [3].
		if (this.onlySomeReasons != null) {
			len = this.onlySomeReasons.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 3, len);
			encodedLength += len;
		}
		if (!(this.onlyContainsCACerts.Equals(false))) {
			len = this.onlyContainsCACerts.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 2, len);
			encodedLength += len;
		}
		if (!(this.onlyContainsUserCerts.Equals(false))) {
			len = this.onlyContainsUserCerts.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.PRIM, 1, len);
			encodedLength += len;
		}
		// The distribution point name is encoded without explicit tagging and then wrapped in a
		// constructed [0] tag and length.
		if (this.distributionPoint != null) {
			len = this.distributionPoint.Encode(buffer, false);
			len += buffer.EncodeTagAndLength(Asn1Tag.CTXT, Asn1Tag.CONS, 0, len);
			encodedLength += len;
		}
		if (explicitTagging) {
			// The SEQUENCE header counts all elements written above; with every part at its
			// default, the content length is 0.
			encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
		}
		return encodedLength;
	}
	
	/// <summary>
	/// Writes the variable-name line, then each non-null part one indent level deeper, then a
	/// closing line at the original level.
	/// </summary>
	public override void Print(TextWriter _out, String _varName, int _level) {
		Indent(_out, _level);
		_out.WriteLine(_varName + ja.jd.A());
		if (distributionPoint != null) {
		    distributionPoint.Print(_out, ja.jd.ak(), _level+1);
		}
		if (onlyContainsUserCerts != null) {
		    onlyContainsUserCerts.Print(_out, ja.jd.BB(), _level+1);
		}
		if (onlyContainsCACerts != null) {
		    onlyContainsCACerts.Print(_out, ja.jd.Bb(), _level+1);
		}
		if (onlySomeReasons != null) {
		    onlySomeReasons.Print(_out, ja.jd.BC(), _level+1);
		}
		if (indirectCRL != null) {
		    indirectCRL.Print(_out, ja.jd.Bc(), _level+1);
		}
		if (onlyContainsAttributeCerts != null) {
		    onlyContainsAttributeCerts.Print(_out, ja.jd.BD(), _level+1);
		}
		Indent(_out, _level);
		_out.WriteLine(ja.jd.b());
	}
}
} // end namespace
