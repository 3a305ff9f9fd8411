/*
 * Represents a signed certificate as a SEQUENCE of three required parts: the TBSCertificate, the
 * signature algorithm and the signature bit string. Decode reads them in that order and throws
 * when any is missing. Encode writes them back to front under a per-instance lock, then adds the
 * outer SEQUENCE tag if asked. Equals, GetHashCode and Print go through the three parts in order
 * and treat null as absent.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class Certificate : Asn1Type {
		static Certificate() {
			SetKey2( _ExplicitValues._rtkey);
		}
public TBSCertificate tbsCertificate;
public AlgorithmIdentifier signatureAlgorithm;
public Asn1BitString signature;

/*
 * Constructor 
 */

public Certificate()
{
	Init();
}
/*
 * Constructor 
 */

public Certificate(TBSCertificate tbsCertificate_, AlgorithmIdentifier signatureAlgorithm_, Asn1BitString signature_)
{
	 tbsCertificate = tbsCertificate_;
	 signatureAlgorithm = signatureAlgorithm_;
	 signature = signature_;
}
/*
 * Zero all primitive data members 
 */

public void Init()
{
	tbsCertificate=null;
	signatureAlgorithm=null;
	signature=null;
}

/*
 * Sequence/Set_of Equals method 
 */

public override bool Equals(object obj)
{
	if (this == obj) return true;
	if (! (obj is Certificate)) return false;
	Certificate rhs = (Certificate) obj;
	if (this.tbsCertificate == null) {
		if (rhs.tbsCertificate != null) return false;
	} else if (!this.tbsCertificate.Equals(rhs.tbsCertificate)){
		return false;
	}
	if (this.signatureAlgorithm == null) {
		if (rhs.signatureAlgorithm != null) return false;
	} else if (!this.signatureAlgorithm.Equals(rhs.signatureAlgorithm)){
		return false;
	}
	if (this.signature == null) {
		if (rhs.signature != null) return false;
	} else if (!((Asn1Type)(this.signature)).Equals((Asn1Type)rhs.signature)){
		return false;
	}
	return true;
}

/*
 * hashCode() method 
 */

public override int GetHashCode() {
	int _hashCode=1;
	if (tbsCertificate != null) {
		_hashCode = 31 * _hashCode + tbsCertificate.GetHashCode();
	}
	if (signatureAlgorithm != null) {
		_hashCode = 31 * _hashCode + signatureAlgorithm.GetHashCode();
	}
	if (signature != null) {
		_hashCode = 31 * _hashCode + signature.GetHashCode();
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
	// Clears all three fields first so that nothing from an earlier decode survives into this one.
	Init();
	Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, length);
	IntHolder lenHolder = new IntHolder();
	// Both the TBSCertificate and the algorithm identifier are expected under the universal
	// constructed tag 16, which is SEQUENCE. A different tag in either position throws
	// Asn1MissingRequiredException.
	if (_context.MatchElemTag(
		Asn1Tag.UNIV,
		Asn1Tag.CONS,
		16,
		lenHolder,
		false)) {
		tbsCertificate = new TBSCertificate();
		tbsCertificate.Decode(buffer, true, lenHolder.mValue);
	} else {
		throw new Asn1MissingRequiredException(buffer);
	}
	if (_context.MatchElemTag(
		Asn1Tag.UNIV,
		Asn1Tag.CONS,
		16,
		lenHolder,
		false)) {
		signatureAlgorithm = new AlgorithmIdentifier();
		signatureAlgorithm.Decode(buffer, true, lenHolder.mValue);
	} else {
		throw new Asn1MissingRequiredException(buffer);
	}
	// The signature must carry the universal primitive tag 3, the BIT STRING tag.
	if (_context.MatchElemTag(
		Asn1Tag.UNIV,
		Asn1Tag.PRIM,
		3,
		lenHolder,
		false)) {
		signature = new Asn1BitString();
		signature.Decode(buffer, true, lenHolder.mValue);
	} else {
		throw new Asn1MissingRequiredException(buffer);
	}
}
/*
 * Encode method 
 */
private object encodeLock=new object();
public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging)
{
// The lock serializes Encode calls on one instance only. Decode, Equals and direct field writes do
// not take it.
lock(this.encodeLock){
	int totalEncodedLength = 0;
	int encodedLength;
	// All three fields are used without null checks, so each must be set before Encode. They are
	// written in reverse so that the buffer, filled from the back, ends up in field order.
	encodedLength = signature.Encode(buffer, true);
	totalEncodedLength += encodedLength;
	encodedLength = signatureAlgorithm.Encode(buffer, true);
	totalEncodedLength += encodedLength;
	encodedLength = tbsCertificate.Encode(buffer, true);
	totalEncodedLength += encodedLength;
	if (explicitTagging) {
		totalEncodedLength += buffer.EncodeTagAndLength(
				Asn1Tag.SEQUENCE,
				totalEncodedLength);
	}
	return totalEncodedLength;
}
}
/*
 * Print method 
 */
public override void Print(TextWriter _out, string _varName,
		int _level) {
	Indent(_out, _level);
	_out.WriteLine(_varName + " ::= SEQUENCE {");
	if (tbsCertificate != null) {
		tbsCertificate.Print(_out, "tbsCertificate", _level + 1);
	}
	if (signatureAlgorithm != null) {
		signatureAlgorithm.Print(_out, "signatureAlgorithm", _level + 1);
	}
	if (signature != null) {
			signature.Print(_out, "signature", _level + 1);
	}
	Indent(_out, _level);
	_out.WriteLine("}");
}
} // Certificate
}
