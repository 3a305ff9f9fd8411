/*
 * Represents a SEQUENCE of nine optional components, each held in a nullable field, and converts
 * it to and from BER. Decode clears every field through Init, then fills only those whose tags
 * appear, in fixed order. Encode writes the present fields in reverse order and adds the outer
 * SEQUENCE tag when asked. Both sides check the length ranges of the four string fields. Two
 * fields are matched by application tags 1 and 2 and the rest by context tags 0 to 6. Equals,
 * GetHashCode and Print treat a null field as absent.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class BuiltInStandardAttributes : Asn1Type
	{
		static BuiltInStandardAttributes() {
			SetKey2( _ExplicitValues._rtkey);
		}
/// <summary>
/// Decoded when the next tag is application-class constructed 1. Its own Decode then runs with
/// explicitTagging true, and Encode writes it with no context wrapper.
/// </summary>
public tr.gov.galrebex.renvevik.esya.asn.x509.CountryName country_name;
public tr.gov.galrebex.renvevik.esya.asn.x509.AdministrationDomainName administration_domain_name;
/**
 * Length = (1..16) 
 */
public Asn1NumericString network_address;
/**
 * Length = (1..24) 
 */
public Asn1PrintableString terminal_identifier;
/// <summary>
/// Carried under context tag [2] wrapped around its own tag. This differs from personal_name and
/// organizational_unit_names, whose context tags stand in place of their own.
/// </summary>
public tr.gov.galrebex.renvevik.esya.asn.x509.PrivateDomainName private_domain_name;
/**
 * Length = (1..256) 
 */
public Asn1PrintableString organization_name;
/**
 * Length = (1..32) 
 */
public Asn1NumericString numeric_user_identifier;
/// <summary>
/// Carried under context tag [5] in place of its own tag, so Decode and Encode pass explicitTagging
/// false for it.
/// </summary>
public tr.gov.galrebex.renvevik.esya.asn.x509.PersonalName personal_name;
/// <summary>
/// Same scheme as personal_name, under context tag [6].
/// </summary>
public tr.gov.galrebex.renvevik.esya.asn.x509.OrganizationalUnitNames organizational_unit_names;

/*
 * Constructor 
 */

public BuiltInStandardAttributes()
{
	Init();
}
/*
 * Constructor 
 */

public BuiltInStandardAttributes(tr.gov.galrebex.renvevik.esya.asn.x509.CountryName country_name_, tr.gov.galrebex.renvevik.esya.asn.x509.AdministrationDomainName administration_domain_name_, Asn1NumericString network_address_, Asn1PrintableString terminal_identifier_, tr.gov.galrebex.renvevik.esya.asn.x509.PrivateDomainName private_domain_name_, Asn1PrintableString organization_name_, Asn1NumericString numeric_user_identifier_, tr.gov.galrebex.renvevik.esya.asn.x509.PersonalName personal_name_, tr.gov.galrebex.renvevik.esya.asn.x509.OrganizationalUnitNames organizational_unit_names_)
{
	 country_name = country_name_;
	 administration_domain_name = administration_domain_name_;
	network_address= network_address_;
	terminal_identifier= terminal_identifier_;
	 private_domain_name = private_domain_name_;
	organization_name= organization_name_;
	numeric_user_identifier= numeric_user_identifier_;
	 personal_name = personal_name_;
	 organizational_unit_names = organizational_unit_names_;
}
/*
 * Constructor 
 */

public BuiltInStandardAttributes(tr.gov.galrebex.renvevik.esya.asn.x509.CountryName country_name_, tr.gov.galrebex.renvevik.esya.asn.x509.AdministrationDomainName administration_domain_name_, string network_address_, string terminal_identifier_, tr.gov.galrebex.renvevik.esya.asn.x509.PrivateDomainName private_domain_name_, string organization_name_, string numeric_user_identifier_, tr.gov.galrebex.renvevik.esya.asn.x509.PersonalName personal_name_, tr.gov.galrebex.renvevik.esya.asn.x509.OrganizationalUnitNames organizational_unit_names_)
{
	 // Wraps each string argument in a new string object. The length ranges are not checked here;
	 // Encode checks them.
	 country_name = country_name_;
	 administration_domain_name = administration_domain_name_;
	network_address= new Asn1NumericString(network_address_);
	terminal_identifier= new Asn1PrintableString(terminal_identifier_);
	 private_domain_name = private_domain_name_;
	organization_name= new Asn1PrintableString(organization_name_);
	numeric_user_identifier= new Asn1NumericString(numeric_user_identifier_);
	 personal_name = personal_name_;
	 organizational_unit_names = organizational_unit_names_;
}
/*
 * Zero all primitive data members 
 */

public void Init()
{
	// Decode calls this first so that a field missing from the input ends up null instead of
	// keeping a value from an earlier decode.
	country_name=null;
	administration_domain_name=null;
network_address = null;
terminal_identifier = null;
	private_domain_name=null;
 organization_name = null;
 numeric_user_identifier = null;
	personal_name=null;
	organizational_unit_names=null;
}

/*
 * Sequence/Set_of Equals method 
 */

public override bool Equals(object obj)
{
	if (this == obj) return true;
	if (! (obj is tr.gov.galrebex.renvevik.esya.asn.x509.BuiltInStandardAttributes)) return false;
	tr.gov.galrebex.renvevik.esya.asn.x509.BuiltInStandardAttributes rhs =
	                                                      (tr.gov.galrebex.renvevik.esya.asn.x509.BuiltInStandardAttributes)obj;
	// Fields are compared in turn. Both null matches, exactly one null fails, and otherwise the
	// left field's Equals decides; the first mismatch returns false.
	if (this.country_name == null) {
		if (rhs.country_name != null) return false;
	} else if (!((Asn1Type)(this.country_name)).Equals(rhs.country_name)){
		return false;
	}
	if (this.administration_domain_name == null) {
		if (rhs.administration_domain_name != null) return false;
	} else if (!((Asn1Type)(this.administration_domain_name)).Equals(rhs.administration_domain_name)){
		return false;
	}
	if (this.network_address == null) {
		if (rhs.network_address != null) return false;
	} else if (!((Asn1Type)(this.network_address)).Equals(rhs.network_address)){
		return false;
	}
	if (this.terminal_identifier == null) {
		if (rhs.terminal_identifier != null) return false;
	} else if (!((Asn1Type)(this.terminal_identifier)).Equals(rhs.terminal_identifier)){
		return false;
	}
	if (this.private_domain_name == null) {
		if (rhs.private_domain_name != null) return false;
	} else if (!((Asn1Type)(this.private_domain_name)).Equals(rhs.private_domain_name)){
		return false;
	}
	if (this.organization_name == null) {
		if (rhs.organization_name != null) return false;
	} else if (!((Asn1Type)(this.organization_name)).Equals(rhs.organization_name)){
		return false;
	}
	if (this.numeric_user_identifier == null) {
		if (rhs.numeric_user_identifier != null) return false;
	} else if (!((Asn1Type)(this.numeric_user_identifier)).Equals((Asn1Type)rhs.numeric_user_identifier)){
		return false;
	}
	if (this.personal_name == null) {
		if (rhs.personal_name != null) return false;
	} else if (!this.personal_name.Equals(rhs.personal_name)){
		return false;
	}
	if (this.organizational_unit_names == null) {
		if (rhs.organizational_unit_names != null) return false;
	} else if (!this.organizational_unit_names.Equals(rhs.organizational_unit_names)){
		return false;
	}
	return true;
}

/*
 * hashCode() method 
 */

public override int GetHashCode() {
	int _hashCode=1;
	// Absent fields are skipped and present ones are folded in field order. A value with only
	// country_name set hashes to 31 plus country_name's hash.
	if (country_name != null) {
		_hashCode = 31 * _hashCode + country_name.GetHashCode();
	}
	if (administration_domain_name != null) {
		_hashCode = 31 * _hashCode + administration_domain_name.GetHashCode();
	}
	if (network_address != null) {
		_hashCode = 31 * _hashCode + network_address.GetHashCode();
	}
	if (terminal_identifier != null) {
		_hashCode = 31 * _hashCode + terminal_identifier.GetHashCode();
	}
	if (private_domain_name != null) {
		_hashCode = 31 * _hashCode + private_domain_name.GetHashCode();
	}
	if (organization_name != null) {
		_hashCode = 31 * _hashCode + organization_name.GetHashCode();
	}
	if (numeric_user_identifier != null) {
		_hashCode = 31 * _hashCode + numeric_user_identifier.GetHashCode();
	}
	if (personal_name != null) {
		_hashCode = 31 * _hashCode + personal_name.GetHashCode();
	}
	if (organizational_unit_names != null) {
		_hashCode = 31 * _hashCode + organizational_unit_names.GetHashCode();
	}
	return _hashCode;
}

/* 
 * Decode method 
 */

  public override void Decode(Asn1BerDecodeBuffer buffer,
		bool explicitTagging, int implicitLength)
  {
	// With explicit tagging the outer SEQUENCE tag is read here and gives the length. Otherwise
	// the caller passes the length it has already read.
	int length = explicitTagging ?
		MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
	Init();
	Asn1BerDecodeContext _context = new Asn1BerDecodeContext(buffer, length);
	IntHolder lenHolder = new IntHolder();
	// This component is optional. When the next tag is not application-constructed 1, the field
	// stays null and matching moves on to the next component.
	if (_context.MatchElemTag(
		Asn1Tag.APPL,
		Asn1Tag.CONS,
		1,
		lenHolder,
		false)) {
		country_name = new tr.gov.galrebex.renvevik.esya.asn.x509.CountryName();
		country_name.Decode(buffer, true, lenHolder.mValue);
	} 
	if (_context.MatchElemTag(
		Asn1Tag.APPL,
		Asn1Tag.CONS,
		2,
		lenHolder,
		false)) {
		administration_domain_name = new tr.gov.galrebex.renvevik.esya.asn.x509.AdministrationDomainName();
		administration_domain_name.Decode(buffer, true, lenHolder.mValue);
	} 
	// Context tag [0] is primitive and stands in place of the string's own tag. The numeric string
	// is decoded with explicitTagging false using the length from lenHolder, then held to 1..16
	// characters, so 17 characters throws Asn1ConsVioException.
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.PRIM,
		0,
		lenHolder,
		true)) {
		network_address= new Asn1NumericString ();
		network_address.Decode(buffer, false, lenHolder.mValue);
		if((network_address.Length < 1) || 
			(network_address.Length > 16)) {
			throw new Asn1ConsVioException("network_address",
				network_address.Length);
		}
	}
	// Same pattern under [1] for the printable string, held to 1..24 characters.
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.PRIM,
		1,
		lenHolder,
		true)) {
		terminal_identifier= new Asn1PrintableString ();
		terminal_identifier.Decode(buffer, false, lenHolder.mValue);
		if((terminal_identifier.Length < 1) || 
			(terminal_identifier.Length > 24)) {
			throw new Asn1ConsVioException("terminal_identifier",
				terminal_identifier.Length);
		}
	}
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.CONS,
		2,
		lenHolder,
		true)) {
		// Records the buffer's byte count before decoding so that the bytes used by the component
		// can be compared with the length from the [2] tag. A mismatch throws
		// Asn1InvalidLengthException unless the length holder holds -9999.
		int decodedLength = buffer.ByteCount;
		private_domain_name = new tr.gov.galrebex.renvevik.esya.asn.x509.PrivateDomainName();
		// Decoded with explicitTagging true because the component keeps its own tag inside the [2]
		// wrapper, matching how Encode writes it.
		private_domain_name.Decode(buffer, true, lenHolder.mValue);
		if (((buffer.ByteCount - decodedLength) != lenHolder.mValue) && 
			(lenHolder.mValue != -9999)) {
			throw new Asn1InvalidLengthException();
		}
	}
	// [3] holds a printable string of 1..256 characters, so 0 or 257 characters throws.
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.PRIM,
		3,
		lenHolder,
		true)) {
		organization_name= new Asn1PrintableString ();
		organization_name.Decode(buffer, false, lenHolder.mValue);
		if((organization_name.Length < 1) || 
			(organization_name.Length > 256)) {
			throw new Asn1ConsVioException("organization_name",
				organization_name.Length);
		}
	}
	// [4] holds a numeric string of 1..32 characters.
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.PRIM,
		4,
		lenHolder,
		true)) {
		numeric_user_identifier= new Asn1NumericString ();
		numeric_user_identifier.Decode(buffer, false, lenHolder.mValue);
		if((numeric_user_identifier.Length < 1) || 
			(numeric_user_identifier.Length > 32)) {
			throw new Asn1ConsVioException("numeric_user_identifier",
				numeric_user_identifier.Length);
		}
	}
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.CONS,
		5,
		lenHolder,
		true)) {
		int decodedLength = buffer.ByteCount;
		personal_name = new tr.gov.galrebex.renvevik.esya.asn.x509.PersonalName();
		// Decoded with explicitTagging false because [5] stands in for the component's own tag.
		// The byte count check that follows works as it does for [2].
		personal_name.Decode(buffer, false, lenHolder.mValue);
		if (((buffer.ByteCount - decodedLength) != lenHolder.mValue) && 
			(lenHolder.mValue != -9999)) {
			throw new Asn1InvalidLengthException();
		}
	}
	if (_context.MatchElemTag(
		Asn1Tag.CTXT,
		Asn1Tag.CONS,
		6,
		lenHolder,
		true)) {
		int decodedLength = buffer.ByteCount;
		organizational_unit_names = new tr.gov.galrebex.renvevik.esya.asn.x509.OrganizationalUnitNames();
		// Implicit like [5], and checked the same way against the [6] length.
		organizational_unit_names.Decode(buffer, false, lenHolder.mValue);
		if (((buffer.ByteCount - decodedLength) != lenHolder.mValue) && 
			(lenHolder.mValue != -9999)) {
			throw new Asn1InvalidLengthException();
		}
	}
}
/*
 * Encode method 
 */
public override int Encode(Asn1BerEncodeBuffer buffer,
		bool explicitTagging)
{
	// Components are written from last to first because each tag and length is added after its
	// contents. The buffer therefore fills from the back, and the result is in the field order
	// Decode expects.
	int totalEncodedLength = 0;
	int encodedLength;
	if (organizational_unit_names != null) {
		encodedLength = organizational_unit_names.Encode(buffer, false);
		// Adds the [6] tag using the length of the contents just written, so encodedLength then
		// covers tag, length and contents.
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.CONS,
			6, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (personal_name != null) {
		encodedLength = personal_name.Encode(buffer, false);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.CONS,
			5, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (numeric_user_identifier != null) {
		// The size ranges are checked again here because values set through the constructors or
		// the public fields have not gone through Decode's checks.
		if((numeric_user_identifier.Length < 1) ||
			(numeric_user_identifier.Length > 32)) {
			throw new Asn1ConsVioException("numeric_user_identifier",
				numeric_user_identifier.Length);
		}
		encodedLength = numeric_user_identifier.Encode(buffer, false);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.PRIM,
			4, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (organization_name != null) {
		if((organization_name.Length < 1) ||
			(organization_name.Length > 256)) {
			throw new Asn1ConsVioException("organization_name",
				organization_name.Length);
		}
		encodedLength = organization_name.Encode(buffer, false);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.PRIM,
			3, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (private_domain_name != null) {
		// Encoded with its own tag and then wrapped in [2], matching Decode's explicitTagging true
		// for this field.
		encodedLength = private_domain_name.Encode(buffer, true);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.CONS,
			2, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (terminal_identifier != null) {
		if((terminal_identifier.Length < 1) ||
			(terminal_identifier.Length > 24)) {
			throw new Asn1ConsVioException("terminal_identifier",
				terminal_identifier.Length);
		}
		encodedLength = terminal_identifier.Encode(buffer, false);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.PRIM,
			1, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (network_address != null) {
		if((network_address.Length < 1) ||
			(network_address.Length > 16)) {
			throw new Asn1ConsVioException("network_address",
				network_address.Length);
		}
		encodedLength = network_address.Encode(buffer, false);
		encodedLength = encodedLength + buffer.EncodeTagAndLength(
			Asn1Tag.CTXT,
			Asn1Tag.PRIM,
			0, encodedLength);
		totalEncodedLength += encodedLength;
	}
	if (administration_domain_name != null) {
		// The two application-tagged components get no context tag here. Their own Encode runs
		// with explicitTagging true, mirroring Decode.
		encodedLength = administration_domain_name.Encode(buffer, true);
		totalEncodedLength += encodedLength;
	}
	if (country_name != null) {
		encodedLength = country_name.Encode(buffer, true);
		totalEncodedLength += encodedLength;
	}
	// Only the outer SEQUENCE tag depends on explicitTagging. With false, the caller must add its
	// own tag around the returned length.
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
	// Prints a header at the given level, then each present field one level deeper under its field
	// name, then the closing brace. Absent fields print nothing.
	Indent(_out, _level);
	_out.WriteLine(_varName + " ::= SEQUENCE {");
	if (country_name != null) {
		country_name.Print(_out, "country_name", _level + 1);
	}
	if (administration_domain_name != null) {
		administration_domain_name.Print(_out, "administration_domain_name", _level + 1);
	}
	if (network_address != null) {
			network_address.Print(_out, "network_address", _level + 1);
	}
	if (terminal_identifier != null) {
			terminal_identifier.Print(_out, "terminal_identifier", _level + 1);
	}
	if (private_domain_name != null) {
		private_domain_name.Print(_out, "private_domain_name", _level + 1);
	}
	if (organization_name != null) {
			organization_name.Print(_out, "organization_name", _level + 1);
	}
	if (numeric_user_identifier != null) {
			numeric_user_identifier.Print(_out, "numeric_user_identifier", _level + 1);
	}
	if (personal_name != null) {
		personal_name.Print(_out, "personal_name", _level + 1);
	}
	if (organizational_unit_names != null) {
		organizational_unit_names.Print(_out, "organizational_unit_names", _level + 1);
	}
	Indent(_out, _level);
	_out.WriteLine("}");
}
} // BuiltInStandardAttributes
}
