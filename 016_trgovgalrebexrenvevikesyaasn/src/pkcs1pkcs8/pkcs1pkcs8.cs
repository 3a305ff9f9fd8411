/*
 * Reads and writes an RSA public key as a SEQUENCE of two INTEGERs, the modulus and then the
 * public exponent, held as Asn1BigInteger. Decode requires both in that order, Encode writes them
 * in reverse into a buffer that fills backward, and Print writes an indented tree.
 * _pkcs1pkcs8Values holds the byte array that the static constructor passes to Asn1Type.SetKey2.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8 {
	/// <summary>
	/// Both integers are Asn1BigInteger, so values of any size, such as a 2048-bit modulus, fit.
	/// </summary>
	public class RSAPublicKey : Asn1Type {

		public Asn1BigInteger modulus;
		public Asn1BigInteger publicExponent;
		

		static RSAPublicKey() {
			Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
		}

		public RSAPublicKey() {
			Init();
		}

		public RSAPublicKey(Asn1BigInteger modulus_, Asn1BigInteger publicExponent_) {

			this.modulus = modulus_;
			this.publicExponent = publicExponent_;
		}

		public void Init() {
			modulus = null;
			publicExponent = null;
		}
		public override void Decode(
			Asn1BerDecodeBuffer	buffer, 
			bool				explicitTagging, 
			int 				implicitLength) {
			int sq_implicitLength;

			sq_implicitLength = (explicitTagging)
				? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Init clears both fields so nothing from a previous decode survives.
			Init();
			Asn1BerDecodeContext  Context = new Asn1BerDecodeContext(buffer, sq_implicitLength);
			IntHolder lenHolder = new IntHolder();	
			// The modulus must come first and the exponent second; either missing throws
			// Asn1MissingRequiredException.
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.INTEGER,
				lenHolder,
				false
			)) {
			modulus = new Asn1BigInteger();
				((Asn1Type)modulus).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
			if (Context.MatchElemTag(
				(short)Asn1Tag.CLASS_UNIVERSAL,
				(short)Asn1Tag.PRIMITIVE,
				(int)Asn1Tag.INTEGER,
				lenHolder,
				false
			)) {
				publicExponent = new Asn1BigInteger();
				((Asn1Type)publicExponent).Decode(buffer, true, lenHolder.mValue);
			}
			else {
				throw new Asn1MissingRequiredException(buffer);
			}
		}
		

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {

			int totalLength = 0;
			int sublen;

			// The exponent is written first because the buffer fills backward, which leaves the
			// modulus first in the output.
			sublen = ((Asn1Type)publicExponent).Encode(buffer, true);
			totalLength += sublen;
			sublen = ((Asn1Type)modulus).Encode(buffer, true);
			totalLength += sublen;
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
			
		}
		public override void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ": {");
			
			if (modulus != null) {
				((Asn1Type)modulus).Print(_out, "modulus", _level + 1);
			}

			if (publicExponent != null) {
				((Asn1Type)publicExponent).Print(_out, "publicExponent", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	};
}
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8 {

	public class _pkcs1pkcs8Values {

		public _pkcs1pkcs8Values() {
		}

		/// <summary>
		/// readonly fixes only the reference; the 64 array elements can still be changed, and every
		/// reader shares the same array.
		/// </summary>
		public static readonly byte[] _rtkey = new byte[64];
	};
}
