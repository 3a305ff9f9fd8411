/*
 * Reads and writes a BER SEQUENCE of an optional AlgorithmIdentifier, a required octet-string hash
 * and an optional IssuerSerial. Decode clears all three through Init, then matches them in order
 * within the sequence's length. Encode writes them last to first and prepends the SEQUENCE header
 * once the content length is known. Constructors that take only a hash leave both optional fields
 * null, so encoding leaves them out.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using tr.gov.galrebex.renvevik.esya.asn.util;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class  ESSCertIDv2 : Asn1Type {
		public AlgorithmIdentifier hashAlgorithm;
		public Asn1OctetString certHash;
		public IssuerSerial issuerSerial;
		static ESSCertIDv2() {
			Asn1Type.SetKey2 (_cmsValues._rtkey);
		}

		// Default constructor
		public ESSCertIDv2()
		{
			Init();
		}


		// Constructor
		public ESSCertIDv2(AlgorithmIdentifier hashAlgorithm_, Asn1OctetString certHash_, IssuerSerial issuerSerial_)
		{
			this.hashAlgorithm = hashAlgorithm_;
			this.certHash = certHash_;
			this.issuerSerial = issuerSerial_;
		}


		// Constructor
		public ESSCertIDv2(Asn1OctetString certHash_)
		{
			this.certHash = certHash_;
		}


		// Constructor
		public ESSCertIDv2(AlgorithmIdentifier hashAlgorithm_, byte[] certHash_, IssuerSerial issuerSerial_)
		{
			this.hashAlgorithm = hashAlgorithm_;
			this.certHash = new Asn1OctetString(certHash_);
			this.issuerSerial = issuerSerial_;
		}


		// Constructor
		public ESSCertIDv2(byte[] certHash_)
		{
			this.certHash = new Asn1OctetString(certHash_);
		}

		public void Init ()
		{
			hashAlgorithm = null;
			certHash = null;
			issuerSerial = null;
		}

		// Decode
		override public void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int elemLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Without this reset, optional fields missing from the input would keep values from an
			// earlier decode.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, elemLen);
			IntHolder lenHolder = new IntHolder();

			// hashAlgorithm and issuerSerial share the constructed SEQUENCE tag, so only position
			// tells them apart: a SEQUENCE before the octet string becomes hashAlgorithm, and one
			// after it becomes issuerSerial.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				hashAlgorithm = new AlgorithmIdentifier();
				hashAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			// An absent hash ends decoding with Asn1MissingRequiredException, even if
			// hashAlgorithm was already read.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				certHash = new Asn1OctetString();
				certHash.Decode(buffer, true, lenHolder.mValue);
			}
			else
			throw new Asn1MissingRequiredException(buffer);
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				issuerSerial = new IssuerSerial();
				issuerSerial.Decode(buffer, true, lenHolder.mValue);
			}
			if (explicitTagging && elemLen == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		// Encode
		override public int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodeLength = 0; int totalLength = 0;

			if (issuerSerial != null)
			{
				encodeLength = issuerSerial.Encode(buffer, true);
				totalLength += encodeLength;
			}

			// certHash has no null check and must be set before Encode.
			encodeLength = certHash.Encode(buffer, true);
			totalLength += encodeLength;

			if (hashAlgorithm != null)
			{
				encodeLength = hashAlgorithm.Encode(buffer, true);
				totalLength += encodeLength;
			}

			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);

			return totalLength;
		}

		// Print
		override public void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			// Null fields are skipped, and nested fields print one level deeper.
			if (hashAlgorithm != null)
			{
				hashAlgorithm.Print(_out, ja.jd.DQ(), _level + 1);
			}
			if (certHash != null)
			{
				certHash.Print(_out, ja.jd.GI(), _level + 1);
			}
			if (issuerSerial != null)
			{
				issuerSerial.Print(_out, ja.jd.Gi(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
	}
}
}
