/*
 * Maps PKCS #12 ASN.1 structures to classes that read and write BER. Each class keeps its
 * components in public fields. Decode reads a SEQUENCE from an Asn1BerDecodeBuffer one component
 * at a time in declaration order and throws Asn1MissingRequiredException when a required component
 * is absent. Encode writes the components in reverse order into an Asn1BerEncodeBuffer and returns
 * the number of bytes written, and Print writes an indented tree. PFX holds a version, the
 * authenticated-safe ContentInfo and optional MacData, and the bag and attribute classes hold the
 * items inside it.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// Holds a SEQUENCE OF ContentInfo as a plain array; the array length is the element count, and
	/// Decode replaces the array with a new one sized to what was read.
	/// </summary>
	public class AuthenticatedSafe : Asn1Type {

		/// <summary>
		/// Null after the parameterless constructor; Encode and getLength dereference it, so it
		/// must be set before either is called.
		/// </summary>
		public tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo[] elements;
		

		/// <summary>
		/// Runs once before the type is first used and passes _pkcs12Values._rtkey to
		/// Asn1Type.SetKey2; every class in this namespace does the same with that array.
		/// </summary>
		static AuthenticatedSafe() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public AuthenticatedSafe() {
			elements = null;
		}

		/// <summary>
		/// Allocates numRecords null slots; the caller must fill each one before Encode, which
		/// calls Encode on every slot.
		/// </summary>
		public AuthenticatedSafe(int numRecords) {
			elements = new tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo[numRecords];
		}

		/// <summary>
		/// Keeps the caller's array reference, so later changes to that array show up here.
		/// </summary>
		public AuthenticatedSafe(tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo[] elements_) {
			this.elements = elements_;
		}

		public int getLength() {
			return elements.Length;
		}
		

		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			// With explicit tagging the outer SEQUENCE tag is read here and its length returned;
			// otherwise the caller has already read the tag and passes the length in. Either way
			// the length may be Asn1Const.UNDEFINED_LENGTH for indefinite form.
			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			System.Collections.ArrayList sq_array = new System.Collections.ArrayList ();
			// The context marks where the sequence content ends, so the loop stops by position
			// rather than by a count; content of length 0 gives a zero-length array.
			Asn1BerDecodeContext sq_Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo sq_element;
			int sq_implicitItemLength;

			for (; !sq_Context.Expired(); ) {
				sq_element = new tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo();
				// Each element carries its own SEQUENCE tag, so it is decoded with explicit
				// tagging and reads its own tag and length.
				sq_implicitItemLength = 0;
				sq_element.Decode(buffer, true, sq_implicitItemLength);
				sq_array.Add (sq_element);
			}

			// Elements are gathered in a growable list first because the count is known only once
			// the content has been read.
			elements = new tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo[sq_array.Count];
			Asn1Util.ToArray (sq_array, elements);
			// Indefinite-length content ends with an end-of-contents marker, which must be
			// consumed so the buffer position lands after this value; this applies only when this
			// method read the outer tag itself.
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;
			// Elements go from last to first because the encode buffer fills from the end
			// backward, which leaves them in forward order in the output. For elements of 10, 12
			// and 8 bytes, totalLength reaches 30 before the tag is added.
			for (int count1 = elements.Length - 1; count1 >= 0; count1--) {
				sublen = elements[count1].Encode(buffer, true);
				totalLength += sublen;
			}
			if (explicitTagging) {
				// The SEQUENCE header is written in front of the content last, and its size is
				// added, so 30 content bytes plus a 2-byte header returns 32.
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		/// <summary>
		/// Prints each element as name[i] at the same level, with no enclosing braces; a null array
		/// prints nothing.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level) {
			int count1 = 0;
			if (this.elements != null) {
				for (count1 = 0; count1 < this.elements.Length; count1++) {
					string indexedName = _varName + "[" + count1 + "]";
					this.elements[count1].Print(_out, indexedName, _level);
				}
			}
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// A certificate bag: an object identifier, then the certificate value inside an explicit [0]
	/// tag, held as an Asn1OpenType that is not interpreted here.
	/// </summary>
	public class CertBag : Asn1Type {

		public Asn1ObjectIdentifier certId;
		public Asn1OpenType certValue;
		

		static CertBag() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public CertBag() {
			Init();
		}

		public CertBag(Asn1ObjectIdentifier certId_, Asn1OpenType certValue_) {

			this.certId = certId_;
			this.certValue = certValue_;
		}

		public CertBag(int []certId_, Asn1OpenType certValue_) {

			certId = new Asn1ObjectIdentifier(certId_);
			this.certValue = certValue_;
		}

		public void Init() {
			certId = null;
			certValue = null;
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Init clears both fields so a reused object does not keep values from an earlier
			// decode.
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			// The first component must be a universal primitive OBJECT IDENTIFIER; anything else,
			// including an empty sequence, throws Asn1MissingRequiredException.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.OBJECT_IDENTIFIER,
				lenHolder,
				false
			)) {
			certId = new Asn1ObjectIdentifier();
				((Asn1Type)certId).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			// The second component must be the constructed context tag [0]; its length stays in
			// lenHolder for the end-of-contents check below.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_CONTEXT,
				(short)Asn1Tag.CONSTRUCTED,
				(int)0,
				lenHolder,
				true
			)) {
				this.certValue = new Asn1OpenType();
				((Asn1Type)this.certValue).Decode(buffer, true, 0);
				// If [0] used indefinite length, its own end-of-contents marker follows the inner
				// value and is consumed here, before the one for the outer sequence.
				if (lenHolder.mValue == Asn1Const.UNDEFINED_LENGTH) {
					MatchTag(buffer, Asn1Tag.EOC);
				}
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			// Written in reverse: the [0] content, then its header, then the identifier, so the
			// output reads identifier then [0]. With an 11-byte identifier and a 20-byte value: 20
			// plus a 2-byte [0] header gives 22, plus 11 gives 33, plus a 2-byte SEQUENCE header
			// returns 35.
			sublen = ((Asn1Type)this.certValue).Encode(buffer, true);
			// The [0] length covers the inner value's full encoding, its own tag and length
			// included.
			sublen += buffer.EncodeTagAndLength(Asn1Tag.CLASS_CONTEXT, Asn1Tag.CONSTRUCTED, 0, sublen);
			totalLength += sublen;
			sublen = ((Asn1Type)certId).Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		/// <summary>
		/// Prints the name and an opening brace, each non-null field one level deeper, then a
		/// closing brace at the original level.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (certId != null) {
				((Asn1Type)certId).Print(_out, "certId", _level + 1);
			}
			if (this.certValue != null) {
				((Asn1Type)this.certValue).Print(_out, "certValue", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// Same layout as CertBag for a CRL: an identifier, then an explicit [0] wrapping an
	/// Asn1OpenType, with the same decode checks and reverse-order encoding.
	/// </summary>
	public class CRLBag : Asn1Type {

		public Asn1ObjectIdentifier crlId;
		/// <summary>
		/// Print uses this same spelling, crltValue, as its label.
		/// </summary>
		public Asn1OpenType crltValue;
		

		static CRLBag() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public CRLBag() {
			Init();
		}

		public CRLBag(Asn1ObjectIdentifier crlId_, Asn1OpenType crltValue_) {

			this.crlId = crlId_;
			this.crltValue = crltValue_;
		}

		public CRLBag(int []crlId_, Asn1OpenType crltValue_) {

			crlId = new Asn1ObjectIdentifier(crlId_);
			this.crltValue = crltValue_;
		}

		public void Init() {
			crlId = null;
			crltValue = null;
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.OBJECT_IDENTIFIER,
				lenHolder,
				false
			)) {
			crlId = new Asn1ObjectIdentifier();
				((Asn1Type)crlId).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_CONTEXT,
				(short)Asn1Tag.CONSTRUCTED,
				(int)0,
				lenHolder,
				true
			)) {
				this.crltValue = new Asn1OpenType();
				((Asn1Type)this.crltValue).Decode(buffer, true, 0);
				// Consumes the end-of-contents marker of an indefinite-length [0] before the outer
				// one is checked.
				if (lenHolder.mValue == Asn1Const.UNDEFINED_LENGTH) {
					MatchTag(buffer, Asn1Tag.EOC);
				}
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			sublen = ((Asn1Type)this.crltValue).Encode(buffer, true);
			sublen += buffer.EncodeTagAndLength(Asn1Tag.CLASS_CONTEXT, Asn1Tag.CONSTRUCTED, 0, sublen);
			totalLength += sublen;
			sublen = ((Asn1Type)crlId).Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (crlId != null) {
				((Asn1Type)crlId).Print(_out, "crlId", _level + 1);
			}
			if (this.crltValue != null) {
				((Asn1Type)this.crltValue).Print(_out, "crltValue", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// Adds no fields or logic to PrivateKeyInfo; decoding, encoding and printing are inherited,
	/// and each constructor passes its arguments unchanged to the matching base constructor.
	/// </summary>
	public class KeyBag : tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8.PrivateKeyInfo {

		static KeyBag() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public KeyBag() : base() {
		}

		public KeyBag(tr.gov.galrebex.renvevik.esya.asn.x509.Version version_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier privateKeyAlgorithm_, Asn1OctetString privateKey_, tr.gov.galrebex.renvevik.esya.asn.pkcs10.Attributes attributes_) : base(version_, privateKeyAlgorithm_, privateKey_, attributes_) {
		}

		public KeyBag(tr.gov.galrebex.renvevik.esya.asn.x509.Version version_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier privateKeyAlgorithm_, Asn1OctetString privateKey_) : base(version_, privateKeyAlgorithm_, privateKey_) {
		}

		public KeyBag(long version_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier privateKeyAlgorithm_, byte []privateKey_, tr.gov.galrebex.renvevik.esya.asn.pkcs10.Attributes attributes_) : base(version_, privateKeyAlgorithm_, privateKey_, attributes_) {
		}

		public KeyBag(long version_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier privateKeyAlgorithm_, byte []privateKey_) : base(version_, privateKeyAlgorithm_, privateKey_) {
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// Holds a DigestInfo, the salt and an iteration count; the count is optional in the encoding
	/// and falls back to 1 when absent.
	/// </summary>
	public class MacData : Asn1Type {

		public tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo mac;
		public Asn1OctetString macSalt;
		public Asn1Integer iterations;
		

		static MacData() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public MacData() {
			Init();
		}

		public MacData(tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo mac_, Asn1OctetString macSalt_, Asn1Integer iterations_) {

			this.mac = mac_;
			this.macSalt = macSalt_;
			this.iterations = iterations_;
		}

		public MacData(tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo mac_, Asn1OctetString macSalt_) {

			this.mac = mac_;
			this.macSalt = macSalt_;
			// Constructors without a count use 1, the same value Init sets, so built and decoded
			// objects agree when the count is omitted.
			iterations = new Asn1Integer(1);
		}

		public MacData(tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo mac_, byte []macSalt_, long iterations_) {

			this.mac = mac_;
			macSalt = new Asn1OctetString(macSalt_);
			iterations = new Asn1Integer(iterations_);
		}

		public MacData(tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo mac_, byte []macSalt_) {

			this.mac = mac_;
			macSalt = new Asn1OctetString(macSalt_);
			iterations = new Asn1Integer(1);
		}

		/// <summary>
		/// Setting iterations to 1 rather than null gives the optional INTEGER its default: if
		/// Decode finds no INTEGER, this value remains.
		/// </summary>
		public void Init() {
			mac = null;
			macSalt = null;
			iterations = new Asn1Integer(1);
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			// The digest must come first as a universal SEQUENCE, then the salt as a primitive
			// OCTET STRING; if either is missing, Asn1MissingRequiredException is thrown.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.CONSTRUCTED,
				(int)Asn1Tag.SEQUENCE,
				lenHolder,
				false
			)) {
			mac = new tr.gov.galrebex.renvevik.esya.asn.cms.DigestInfo();
				((Asn1Type)mac).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.OCTET_STRING,
				lenHolder,
				false
			)) {
			macSalt = new Asn1OctetString();
				((Asn1Type)macSalt).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			// No else branch: a missing INTEGER is accepted and iterations keeps the 1 set by
			// Init.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.INTEGER,
				lenHolder,
				false
			)) {
			iterations = new Asn1Integer();
				((Asn1Type)iterations).Decode(buffer, true, lenHolder.mValue);
			}
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			// Iterations is written unconditionally, even when it holds 1. Fields go in reverse,
			// so the output reads mac, macSalt, iterations.
			sublen = ((Asn1Type)iterations).Encode(buffer, true);
			totalLength += sublen;
			sublen = ((Asn1Type)macSalt).Encode(buffer, true);
			totalLength += sublen;
			sublen = mac.Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (mac != null) {
				mac.Print(_out, "mac", _level + 1);
			}
			if (macSalt != null) {
				((Asn1Type)macSalt).Print(_out, "macSalt", _level + 1);
			}
			if (iterations != null) {
				((Asn1Type)iterations).Print(_out, "iterations", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// The outer structure: a version INTEGER, the authenticated-safe ContentInfo and optional
	/// MacData.
	/// </summary>
	public class PFX : Asn1Type {

		public PFX_version version;
		public tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo authSafe;
		public MacData macData;
		

		static PFX() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public PFX() {
			Init();
		}

		public PFX(PFX_version version_, tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo authSafe_, MacData macData_) {

			this.version = version_;
			this.authSafe = authSafe_;
			this.macData = macData_;
		}

		/// <summary>
		/// Leaves macData null, so Encode omits it.
		/// </summary>
		public PFX(PFX_version version_, tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo authSafe_) {

			this.version = version_;
			this.authSafe = authSafe_;
		}

		public PFX(long version_, tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo authSafe_, MacData macData_) {

			this.version = new PFX_version(version_);
			this.authSafe = authSafe_;
			this.macData = macData_;
		}

		public PFX(long version_, tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo authSafe_) {

			this.version = new PFX_version(version_);
			this.authSafe = authSafe_;
		}

		public void Init() {
			version = null;
			authSafe = null;
			macData = null;
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			// Version and authSafe are required and throw Asn1MissingRequiredException when
			// absent.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.INTEGER,
				lenHolder,
				false
			)) {
			version = new PFX_version();
				((Asn1Type)version).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.CONSTRUCTED,
				(int)Asn1Tag.SEQUENCE,
				lenHolder,
				false
			)) {
			authSafe = new tr.gov.galrebex.renvevik.esya.asn.cms.ContentInfo();
				authSafe.Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			// Optional: with no trailing SEQUENCE, macData stays null from Init and no error is
			// raised.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.CONSTRUCTED,
				(int)Asn1Tag.SEQUENCE,
				lenHolder,
				false
			)) {
			macData = new MacData();
				macData.Decode(buffer, true, lenHolder.mValue);
			}
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			// A null macData is skipped, matching Decode; it is written first because the buffer
			// fills backward, so it ends up last in the output.
			if (macData != null) {
				sublen = macData.Encode(buffer, true);
				totalLength += sublen;
			}
			sublen = authSafe.Encode(buffer, true);
			totalLength += sublen;
			// Version is written last and so appears first; authSafe and version must be non-null
			// by this point.
			sublen = ((Asn1Type)version).Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (version != null) {
				((Asn1Type)version).Print(_out, "version", _level + 1);
			}
			if (authSafe != null) {
				authSafe.Print(_out, "authSafe", _level + 1);
			}
			if (macData != null) {
				macData.Print(_out, "macData", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// An Asn1Integer subtype with one named constant, v3 = 3; reading and writing are those of
	/// Asn1Integer.
	/// </summary>
	public class PFX_version : Asn1Integer {
		public const int v3 = 3;
		

		static PFX_version() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public PFX_version() : base() {
		}

		public PFX_version(long value_) : base(value_) {
		}
	}
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12 {

	/// <summary>
	/// An attribute: an object identifier followed by a SET of values held in
	/// PKCS12Attribute_attrValues.
	/// </summary>
	public class PKCS12Attribute : Asn1Type {

		public Asn1ObjectIdentifier attrId;
		public PKCS12Attribute_attrValues attrValues;
		

		static PKCS12Attribute() {
			Asn1Type.SetKey2(_pkcs12Values._rtkey);
		}

		public PKCS12Attribute() {
			Init();
		}

		public PKCS12Attribute(Asn1ObjectIdentifier attrId_, PKCS12Attribute_attrValues attrValues_) {

			this.attrId = attrId_;
			this.attrValues = attrValues_;
		}

		public PKCS12Attribute(int []attrId_, PKCS12Attribute_attrValues attrValues_) {

			attrId = new Asn1ObjectIdentifier(attrId_);
			this.attrValues = attrValues_;
		}

		public void Init() {
			attrId = null;
			attrValues = null;
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.OBJECT_IDENTIFIER,
				lenHolder,
				false
			)) {
			attrId = new Asn1ObjectIdentifier();
				((Asn1Type)attrId).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			// The values must arrive as a universal constructed SET; its length goes to that
			// type's Decode.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.CONSTRUCTED,
				(int)Asn1Tag.SET,
				lenHolder,
				false
			)) {
			attrValues = new PKCS12Attribute_attrValues();
				attrValues.Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if ((explicitTagging) && (sq_implicitLength == Asn1Const.UNDEFINED_LENGTH)) {
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			// Values are written before the identifier because the buffer fills backward, giving
			// identifier then SET in the output.
			sublen = attrValues.Encode(buffer, true);
			totalLength += sublen;
			sublen = ((Asn1Type)attrId).Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (attrId != null) {
				((Asn1Type)attrId).Print(_out, "attrId", _level + 1);
			}
			if (attrValues != null) {
				attrValues.Print(_out, "attrValues", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
