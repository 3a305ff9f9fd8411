/*
 * Represents a signed attribute certificate as a sequence of the certificate body, the signature
 * algorithm and the signature bits, all three mandatory, and converts it to and from BER. Decode
 * reads them in that fixed order and throws a missing-required error if one is absent. Encode
 * writes them in reverse, so that with each tag and length placed after its contents the body
 * comes first. Print shows whichever members are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AttributeCertificate".
	//
	public class AttributeCertificate : Com.Objsys.Asn1.Runtime.Asn1Type {
	
		public AttributeCertificateInfo acinfo;
		public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm;
		public Com.Objsys.Asn1.Runtime.Asn1BitString signatureValue;

		/*
		 * Initialize run-time key.
		 */
		static AttributeCertificate() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructor
		 */
		public AttributeCertificate () {
			Init();
		}

		public AttributeCertificate (AttributeCertificateInfo acinfo_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_, Com.Objsys.Asn1.Runtime.Asn1BitString signatureValue_) {
			acinfo = acinfo_;
			signatureAlgorithm = signatureAlgorithm_;
			signatureValue = signatureValue_;
		}

		public void Init () {
			acinfo = null;
			signatureAlgorithm = null;
			signatureValue = null;
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			// look for tag only if explicit tagging
			int totalLength = explicitTagging ? MatchTag(
				buffer,
				Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE): implicitLength;

			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder length = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// The body and the algorithm both start with the universal SEQUENCE tag 16, so only
			// their position tells them apart; swapping the two steps would decode each into the
			// wrong type.
			if (context.MatchElemTag ((short)0, (short)32, 16, length, false)) {
				acinfo = new AttributeCertificateInfo ();
				acinfo.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
			if (context.MatchElemTag ((short)0, (short)32, 16, length, false)) {
				signatureAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier ();
				signatureAlgorithm.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
			// Universal primitive tag 3, BIT STRING, holds the signature value.
			if (context.MatchElemTag ((short)0, (short)0, 3, length, false)) {
				signatureValue = new Com.Objsys.Asn1.Runtime.Asn1BitString ();
				signatureValue.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalEncodedLength = 0;
			int length;

			// Every member must be non-null, since none is checked before its Encode call.
			length = signatureValue.Encode (buffer, true);
			totalEncodedLength += length;
			length = signatureAlgorithm.Encode (buffer, true);
			totalEncodedLength += length;
			length = acinfo.Encode (buffer, true);
			totalEncodedLength += length;
			// The SEQUENCE header covers the sum of the three member lengths.
			if (explicitTagging) {
				totalEncodedLength += buffer.EncodeTagAndLength ( Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalEncodedLength);
			}
			return totalEncodedLength;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
   
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (acinfo != null) {
				acinfo.Print (_out, "acinfo", _level + 1);
			}

			if (signatureAlgorithm != null) {
				signatureAlgorithm.Print (_out, "signatureAlgorithm", _level + 1);
			}

			if (signatureValue != null) {
				signatureValue.Print (_out, "signatureValue", _level + 1);
			}
			Indent (_out, _level);
		
			_out.WriteLine ("}");
		}
	}
}
/* end of file */
