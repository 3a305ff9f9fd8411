/*
 * Reads and writes a BER SEQUENCE holding a required octet-string hash and an optional
 * IssuerSerial. Decode clears both fields through Init, then matches them in order within the
 * sequence's length. Encode writes them back to front and adds the SEQUENCE header last, once the
 * content length is known. Print shows each non-null field one level deeper than the sequence.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using tr.gov.galrebex.renvevik.esya.asn.util;

	public  class  ESSCertID : Asn1Type {
		public Asn1OctetString certHash;
		public IssuerSerial issuerSerial;
		static ESSCertID() {
			Asn1Type.SetKey2 (_cmsValues._rtkey);
		}



		// Default constructor
		public ESSCertID()
		{
			Init();
		}


		// Constructor
		public ESSCertID(Asn1OctetString certHash_, IssuerSerial issuerSerial_)
		{
			this.certHash = certHash_;
			this.issuerSerial = issuerSerial_;
		}


		// Constructor
		public ESSCertID(Asn1OctetString certHash_)
		{
			this.certHash = certHash_;
		}


		// Constructor
		public ESSCertID(byte[] certHash_, IssuerSerial issuerSerial_)
		{
			this.certHash = new Asn1OctetString(certHash_);
			this.issuerSerial = issuerSerial_;
		}


		// Constructor
		public ESSCertID(byte[] certHash_)
		{
			this.certHash = new Asn1OctetString(certHash_);
		}

		public void Init ()
		{
			certHash = null;
			issuerSerial = null;
		}

		// Decode
		override public void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int elemLen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clearing first means an issuerSerial that is absent from this input cannot keep a
			// value from an earlier decode.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, elemLen);
			IntHolder lenHolder = new IntHolder();

			// Universal, primitive tag 4 is OCTET STRING; any other first element means the
			// required hash is missing, so decoding throws.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				certHash = new Asn1OctetString();
				certHash.Decode(buffer, true, lenHolder.mValue);
			}
			else
			throw new Asn1MissingRequiredException(buffer);
			// Constructed universal tag 16 is SEQUENCE; when no such element follows, issuerSerial
			// stays null.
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

			// certHash has no null check and must be set before Encode, while a null issuerSerial
			// is simply omitted.
			encodeLength = certHash.Encode(buffer, true);
			totalLength += encodeLength;


			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);

			return totalLength;
		}

		// Print
		override public void Print(TextWriter _out, string _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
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
