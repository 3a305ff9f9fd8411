/*
 * Encodes, decodes and prints two application-tagged BER structures. The first is an RSA public
 * key with an optional object identifier, an optional algorithm reference, and a required modulus
 * and exponent; the second pairs a content template with a signature. Each primitive field is
 * matched by its tag, its content is read as an octet string of the matched length, and the number
 * of bytes consumed is checked against that length. Encode writes the fields in reverse order,
 * each content before its own tag and length, and adds the outer application tag last. Both types
 * call SetKey2 with _cvcValues._rtkey in their static constructors.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cvc 
{
	public class RsaPuK : Asn1Type {

		/// <summary>
		/// Application-class constructed tag 73. Since 73 is above 30 it uses the multi-byte form:
		/// first byte 0x7F, then 0x49.
		/// </summary>
		public static readonly Asn1Tag _TAG = new Asn1Tag(Asn1Tag.APP, Asn1Tag.CONSTR, 73);

		public RsaPuK() {
			Init();
		}

		public RsaPuK(Asn1OctetString oid_, Asn1OctetString algRef_, Asn1OctetString modulus_, Asn1OctetString exponent_) {
			oid = oid_;
			algRef = algRef_;
			modulus = modulus_;
			exponent = exponent_;
		}

		/// <summary>
		/// Leaves oid and algRef null, so Encode emits only modulus and exponent.
		/// </summary>
		public RsaPuK(Asn1OctetString modulus_, Asn1OctetString exponent_) {
			modulus = modulus_;
			exponent = exponent_;
		}

		/// <summary>
		/// Wraps each array in an Asn1OctetString, so all four fields are set and all four are
		/// encoded.
		/// </summary>
		public RsaPuK(byte[] oid_, byte[] algRef_, byte[] modulus_, byte[] exponent_) {
			oid = new Asn1OctetString(oid_);
			algRef = new Asn1OctetString(algRef_);
			modulus = new Asn1OctetString(modulus_);
			exponent = new Asn1OctetString(exponent_);
		}

		public RsaPuK(byte[] modulus_, byte[] exponent_) {
			modulus = new Asn1OctetString(modulus_);
			exponent = new Asn1OctetString(exponent_);
		}

		static RsaPuK() {
			SetKey2 (_cvcValues._rtkey);
		}

		public void Init() {
			oid = null;
			algRef = null;
			modulus = null;
			exponent = null;
		}

		/// <summary>
		/// Fields must come in the order oid, algRef, modulus, exponent. The first two may be
		/// missing; a missing modulus or exponent throws Asn1MissingRequiredException.
		/// </summary>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, _TAG) : implicitLength;

			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The universal OBJECT IDENTIFIER tag is matched, but its content is kept as raw
			// octets in an Asn1OctetString.
			if (context.MatchElemTag (0, 0, 6, lenHolder, true)) {
				/* [Universal 6] OBJECT IDENTIFIER */
				int startingPos = buffer.ByteCount;
				oid = new Asn1OctetString ();
				oid.Decode (buffer, false, lenHolder.mValue);
				// Rejects content whose consumed byte count differs from the header length. For
				// example, a header length of 3 with 4 bytes consumed throws
				// Asn1InvalidLengthException. An indefinite length skips the check.
				if (((buffer.ByteCount - startingPos) != lenHolder.mValue) &&
					(lenHolder.mValue != Asn1Type.INDEFINITE_LENGTH))
					throw new Asn1InvalidLengthException ();
			}

			// Each field is found by its own context tag, so when algRef is absent the same
			// element is next tried as modulus [1].
			if (context.MatchElemTag (128, 0, 0, lenHolder, true)) {
				/* [Context 0] */
				int startingPos = buffer.ByteCount;
				algRef = new Asn1OctetString ();
				algRef.Decode (buffer, false, lenHolder.mValue);
				if (((buffer.ByteCount - startingPos) != lenHolder.mValue) &&
					(lenHolder.mValue != Asn1Type.INDEFINITE_LENGTH))
					throw new Asn1InvalidLengthException ();
			}

			if (context.MatchElemTag (128, 0, 1, lenHolder, true)) {
				/* [Context 1] */
				int startingPos = buffer.ByteCount;
				modulus = new Asn1OctetString ();
				modulus.Decode (buffer, false, lenHolder.mValue);
				if (((buffer.ByteCount - startingPos) != lenHolder.mValue) &&
					(lenHolder.mValue != Asn1Type.INDEFINITE_LENGTH))
					throw new Asn1InvalidLengthException ();
			}
			else throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag (128, 0, 2, lenHolder, true)) {
				/* [Context 2] */
				int startingPos = buffer.ByteCount;
				exponent = new Asn1OctetString ();
				exponent.Decode (buffer, false, lenHolder.mValue);
				if (((buffer.ByteCount - startingPos) != lenHolder.mValue) &&
					(lenHolder.mValue != Asn1Type.INDEFINITE_LENGTH))
					throw new Asn1InvalidLengthException ();
			}
			else throw new Asn1MissingRequiredException(buffer);

			// An indefinite-length outer encoding ends with an end-of-contents marker, which must
			// be consumed here; after a definite length nothing is read.
			if (explicitTagging && (len == Asn1Type.INDEFINITE_LENGTH))
				MatchTag (buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// Writes exponent, modulus, then the optional algRef and oid, each followed by a tag and
		/// length sized to that content, so the output reads oid, algRef, modulus, exponent. A null
		/// modulus or exponent throws.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			enclen = exponent.Encode (buffer, false);
			enclen += buffer.EncodeTagAndLength (128, 0, 2, enclen);
			totalLength += enclen;

			enclen = modulus.Encode (buffer, false);
			enclen += buffer.EncodeTagAndLength (128, 0, 1, enclen);
			totalLength += enclen;

			if (algRef != null) {
				enclen = algRef.Encode (buffer, false);
				enclen += buffer.EncodeTagAndLength (128, 0, 0, enclen);
				totalLength += enclen;
			}

			if (oid != null) {
				enclen = oid.Encode (buffer, false);
				// oid gets the universal tag 6 around its raw octets, mirroring Decode.
				enclen += buffer.EncodeTagAndLength (0, 0, 6, enclen);
				totalLength += enclen;
			}

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (_TAG, totalLength);
			}

			return totalLength;
		}

		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine (_varName + " = {");
			if (oid != null) {
				oid.Print (_out, "oid", _level + 1);
			}

			if (algRef != null) {
				algRef.Print (_out, "algRef", _level + 1);
			}

			if (modulus != null) {
				modulus.Print (_out, "modulus", _level + 1);
			}

			if (exponent != null) {
				exponent.Print (_out, "exponent", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine ("}");
		}

		public Asn1OctetString oid;
		public Asn1OctetString algRef;
		public Asn1OctetString modulus;
		public Asn1OctetString exponent;

	}

	/// <summary>
	/// A certificate made of a content template and a signature under application constructed tag
	/// 33 (bytes 0x7F 0x21); both parts are required.
	/// </summary>
	public class SelfDescCVC : Asn1Type {

		public static readonly Asn1Tag _TAG = new Asn1Tag(Asn1Tag.APP, Asn1Tag.CONSTR, 33);

		public SelfDescCVC() {
			Init();
		}

		public SelfDescCVC(CertContentTemplate certContentTemplate_, Asn1OctetString signature_) {
			certContentTemplate = certContentTemplate_;
			signature = signature_;
		}

		public SelfDescCVC(CertContentTemplate certContentTemplate_, byte[] signature_) {
			certContentTemplate = certContentTemplate_;
			signature = new Asn1OctetString(signature_);
		}

		static SelfDescCVC() {
			SetKey2 (_cvcValues._rtkey);
		}

		public void Init() {
			certContentTemplate = null;
			signature = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)  {
			int len = explicitTagging ?
				MatchTag (buffer, _TAG) : implicitLength;

			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext (buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The template must come first under constructed application tag 78;
			// CertContentTemplate decodes its own tag and content.
			if (context.MatchElemTag (64, 32, 78, lenHolder, false)) {
				/* [Application 78] Sequence */
				certContentTemplate = new CertContentTemplate ();
				certContentTemplate.Decode (buffer, true, lenHolder.mValue);
			}
			else throw new Asn1MissingRequiredException(buffer);

			// The signature follows under primitive application tag 55 and gets the same
			// consumed-length check as the key fields.
			if (context.MatchElemTag (64, 0, 55, lenHolder, true)) {
				/* [Application 55] Asn1OctetString */
				int startingPos = buffer.ByteCount;
				signature = new Asn1OctetString ();
				signature.Decode (buffer, false, lenHolder.mValue);
				if (((buffer.ByteCount - startingPos) != lenHolder.mValue) &&
					(lenHolder.mValue != Asn1Type.INDEFINITE_LENGTH))
					throw new Asn1InvalidLengthException ();
			}
			else throw new Asn1MissingRequiredException(buffer);

			if (explicitTagging && (len == Asn1Type.INDEFINITE_LENGTH))
				MatchTag (buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// The signature is written before the template, so after the outer tag is added the
		/// template comes first, as Decode expects. A null field throws.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalLength = 0;
			int enclen;

			enclen = signature.Encode (buffer, false);
			enclen += buffer.EncodeTagAndLength (64, 0, 55, enclen);
			totalLength += enclen;

			enclen = certContentTemplate.Encode (buffer, true);
			totalLength += enclen;

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength (_TAG, totalLength);
			}

			return totalLength;
		}

		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine (_varName + " = {");
			if (certContentTemplate != null) {
				certContentTemplate.Print (_out, "certContentTemplate", _level + 1);
			}

			if (signature != null) {
				signature.Print (_out, "signature", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine ("}");
		}

		public CertContentTemplate certContentTemplate;
		public Asn1OctetString signature;

	}

	/// <summary>
	/// Holds the array that RsaPuK and SelfDescCVC pass to SetKey2 in their static constructors.
	/// </summary>
	public class _cvcValues {

		/* runtime key placeholder */
		public static readonly byte[] _rtkey =
		{ (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00,
		  (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00, (byte)0x00
		};

	}
}
