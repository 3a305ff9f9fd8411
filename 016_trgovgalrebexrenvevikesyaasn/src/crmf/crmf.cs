/*
 * Encodes, decodes and prints BER structures for certificate request messages. These are a list of
 * request messages, each with a required request, an optional proof of possession and optional
 * registration attribute pairs, plus a certificate identifier made of an issuer and a serial
 * number. Decode reads fields in declaration order through an Asn1BerDecodeContext that the outer
 * length bounds. Encode writes the fields in reverse order and prepends the SEQUENCE header last,
 * using the summed length. Each class passes the shared _crmfValues._rtkey to SetKey2 in its
 * static constructor, which runs before any instance exists. The record types call Init at the
 * start of Decode, so a reused instance keeps no fields from earlier input.
 */
using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.crmf 
{
	/// <summary>
	/// Identifies a certificate by an issuer name and a big-integer serial number. Both are
	/// required, and Encode calls methods on both, so a null field throws NullReferenceException.
	/// </summary>
	public class CertId : Asn1Type {

		public CertId() {
			Init();
		}

		public CertId(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName issuer_, Asn1BigInteger serialNumber_) {
			issuer = issuer_;
			serialNumber = serialNumber_;
		}

		static CertId() {
			SetKey2 (_crmfValues._rtkey);
		}

		public void Init() {
			issuer = null;
			serialNumber = null;
		}

		/// <summary>
		/// With explicitTagging, the outer SEQUENCE tag is matched and its length is read;
		/// otherwise the caller's implicitLength bounds the content.
		/// </summary>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			IntHolder lenHolder = new IntHolder();

			if (!context.Expired()) {
				Asn1Tag tag = buffer.PeekTag ();

				// The issuer is a choice, so it is recognized by peeking at the tag: any of
				// context tags [0] to [8], in the form listed (128 is context class, 32 is
				// constructed, 0 is primitive). For example, a leading byte 0x82 is context [2]
				// primitive and matches. Any other tag, or an empty sequence, throws
				// Asn1MissingRequiredException.
				if (tag.Equals (128, 32, 0) ||
					tag.Equals (128, 0 , 1) ||
					tag.Equals (128, 0 , 2) ||
					tag.Equals (128, 32, 3) ||
					tag.Equals (128, 32, 4) ||
					tag.Equals (128, 32, 5) ||
					tag.Equals (128, 0 , 6) ||
					tag.Equals (128, 0 , 7) ||
					tag.Equals (128, 0 , 8)) {
					issuer = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName();
					// The tag was only peeked above, so GeneralName decodes it itself under
					// explicit tagging.
					issuer.Decode (buffer, true, lenHolder.mValue);
				}
				else throw new Asn1MissingRequiredException(buffer);
			}
			else throw new Asn1MissingRequiredException(buffer);

			// The serial number must follow as a universal INTEGER; a missing or differently
			// tagged element throws.
			if (context.MatchElemTag (0, 0, 2, lenHolder, false)) {
				/* [Universal 2] INTEGER */
				serialNumber = new Asn1BigInteger ();
				serialNumber.Decode (buffer, true, lenHolder.mValue);
			}
			else throw new Asn1MissingRequiredException(buffer);
		}

		/// <summary>
		/// Writes the serial number before the issuer, the reverse of the decode order, then adds
		/// the SEQUENCE header whose length is the sum of both encodings.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			enclen = serialNumber.Encode (buffer, true);
			totalLength += enclen;

			enclen = issuer.Encode (buffer, true);
			totalLength += enclen;

			// Without explicit tagging only the content length is returned, and the caller wraps
			// it in its own tag.
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Writes a braced block with each non-null field one indentation level deeper; null fields
		/// are skipped.
		/// </summary>
		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine (_varName + " = {");
			if (issuer != null) {
				issuer.Print (_out, "issuer", _level + 1);
			}

			if (serialNumber != null) {
				serialNumber.Print (_out, "serialNumber", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine ("}");
		}

		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName issuer;
		public Asn1BigInteger serialNumber;
	}

	/// <summary>
	/// A sequence of one or more CertReqMsg entries kept in elements. The default constructor
	/// leaves elements null, and getLength and Encode then throw NullReferenceException.
	/// </summary>
	public class CertReqMessages : Asn1Type {

		public CertReqMessages() {
			elements = null;
		}

		/// <summary>
		/// Allocates numRecords empty slots, and each must be filled before Encode.
		/// </summary>
		public CertReqMessages(int numRecords) {
			elements = new CertReqMsg[numRecords];
		}

		public CertReqMessages(CertReqMsg[] elements_) {
			elements = elements_;
		}

		public int getLength() {
			return elements.Length;
		}

		static CertReqMessages() {
			SetKey2 (_crmfValues._rtkey);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList a = new ArrayList ();
			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			CertReqMsg element;
			int elemlen;
			// Each pass decodes one full CertReqMsg, tag included, until the bounded context
			// reports that its content is used up.
			while (!context.Expired ()) {
				element = new CertReqMsg ();
				elemlen = 0;
				element.Decode (buffer, true, elemlen);
				a.Add (element);
			}

			elements = new CertReqMsg[a.Count];
			Asn1Util.ToArray (a, elements);

			// An empty SEQUENCE yields a zero-length array, which is rejected with
			// Asn1ConsVioException because at least one message is required.
			if (elements.Length < 1)
				throw new Asn1ConsVioException("Number of elements in 'elements' is " + elements.Length +
					", it should be at least 1", elements.Length);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			if (elements.Length < 1)
				throw new Asn1ConsVioException("Number of elements in 'elements' is " + elements.Length +
					", it should be at least 1", elements.Length);

			// Going from the last index down keeps the element order after the header. With three
			// messages, index 2 is written first and index 0 ends up next to the header.
			for (int count = elements.Length-1; count >= 0; count--) {
				enclen = elements[count].Encode (buffer, true);
				totalLength += enclen;
			}

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Prints each element at the same level under names such as x[0], x[1], with no enclosing
		/// braces. A null array prints nothing.
		/// </summary>
		public override void Print(TextWriter _out, String _varName, int _level) {
			if (elements != null)
				for (int count = 0; count < elements.Length; count++) {
					String newVarName = _varName + "[" + count + "]";
					elements [count].Print (_out, newVarName, _level);
				}
		}

		public CertReqMsg[] elements;

	}

	/// <summary>
	/// A single request message. certReq is required; pop and regInfo are optional, stay null when
	/// absent, and are then left out by Encode.
	/// </summary>
	public class CertReqMsg : Asn1Type {

		public CertReqMsg() {
			Init();
		}

		public CertReqMsg(CertRequest certReq_, ProofOfPossession pop_, CertReqMsg_regInfo regInfo_) {
			certReq = certReq_;
			pop = pop_;
			regInfo = regInfo_;
		}

		/// <summary>
		/// Leaves pop and regInfo null, so Encode emits only the request.
		/// </summary>
		public CertReqMsg(CertRequest certReq_) {
			certReq = certReq_;
		}

		static CertReqMsg() {
			SetKey2 (_crmfValues._rtkey);
		}

		public void Init() {
			certReq = null;
			pop = null;
			regInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			IntHolder lenHolder = new IntHolder();

			// certReq must come first as a universal constructed SEQUENCE.
			if (context.MatchElemTag (0, 32, 16, lenHolder, false)) {
				/* [Universal 16] CertRequest */
				certReq = new CertRequest ();
				certReq.Decode (buffer, true, lenHolder.mValue);
			}
			else throw new Asn1MissingRequiredException(buffer);

			if (!context.Expired ()) {
				Asn1Tag tag = buffer.PeekTag ();

				// pop is a choice of context tags [0] to [3], where [0] may be primitive. Any other
				// tag leaves pop null and falls through to the regInfo check.
				if (tag.Equals (128, 0 , 0) ||
					tag.Equals (128, 32, 0) ||
					tag.Equals (128, 32, 1) ||
					tag.Equals (128, 32, 2) ||
					tag.Equals (128, 32, 3)) {
					pop = new ProofOfPossession();
					pop.Decode (buffer, true, lenHolder.mValue);
				}
			}

			// regInfo is also recognized by a SEQUENCE tag. Because certReq has already been
			// consumed, a SEQUENCE found here is taken as regInfo whether or not pop was present.
			if (context.MatchElemTag (0, 32, 16, lenHolder, false)) {
				/* [Universal 16] SequenceOfAttributeTypeAndValue */
				regInfo = new CertReqMsg_regInfo ();
				regInfo.Decode (buffer, true, lenHolder.mValue);
			}
		}

		/// <summary>
		/// Writes regInfo, then pop, then certReq, so the output after the header reads certReq,
		/// pop, regInfo. Null optional fields add nothing, but a null certReq throws.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			if (regInfo != null) {
				enclen = regInfo.Encode (buffer, true);
				totalLength += enclen;
			}

			if (pop != null) {
				enclen = pop.Encode (buffer, true);
				totalLength += enclen;
			}

			enclen = certReq.Encode (buffer, true);
			totalLength += enclen;

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine (_varName + " = {");
			if (certReq != null) {
				certReq.Print (_out, "certReq", _level + 1);
			}

			if (pop != null) {
				pop.Print (_out, "pop", _level + 1);
			}

			if (regInfo != null) {
				regInfo.Print (_out, "regInfo", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine ("}");
		}

		public CertRequest certReq;
		public ProofOfPossession pop;
		public CertReqMsg_regInfo regInfo;

	}

	/// <summary>
	/// A non-empty sequence of AttributeTypeAndValue pairs, handled like CertReqMessages. Decode
	/// reads one element at a time until the content ends and rejects an empty result, and Encode
	/// checks the count and writes from the last index down.
	/// </summary>
	public class CertReqMsg_regInfo : Asn1Type {

		public CertReqMsg_regInfo() {
			elements = null;
		}

		public CertReqMsg_regInfo(int numRecords) {
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[numRecords];
		}

		public CertReqMsg_regInfo(tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements_) {
			elements = elements_;
		}

		public int getLength() {
			return elements.Length;
		}

		static CertReqMsg_regInfo() {
			SetKey2 (_crmfValues._rtkey);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList a = new ArrayList ();
			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue element;
			int elemlen;
			while (!context.Expired ()) {
				element = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue ();
				elemlen = 0;
				element.Decode (buffer, true, elemlen);
				a.Add (element);
			}

			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[a.Count];
			Asn1Util.ToArray (a, elements);

			if (elements.Length < 1)
				throw new Asn1ConsVioException("Number of elements in 'elements' is " + elements.Length +
					", it should be at least 1", elements.Length);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			if (elements.Length < 1)
				throw new Asn1ConsVioException("Number of elements in 'elements' is " + elements.Length +
					", it should be at least 1", elements.Length);

			for (int count = elements.Length-1; count >= 0; count--) {
				enclen = elements[count].Encode (buffer, true);
				totalLength += enclen;
			}

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		public override void Print(TextWriter _out, String _varName, int _level) {
			if (elements != null)
				for (int count = 0; count < elements.Length; count++) {
					String newVarName = _varName + "[" + count + "]";
					elements [count].Print (_out, newVarName, _level);
				}
		}

		public tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue[] elements;

	}
}
