/*
 * Holds a signed structure of three required parts (an ExtendedCertificateInfo, an
 * AlgorithmIdentifier and a bit string) and converts it to and from BER. Decode reads the parts in
 * that fixed order inside one SEQUENCE. Encode writes them last to first and then adds the
 * SEQUENCE header, because the encode buffer fills from the end. Print writes an indented dump and
 * skips null fields.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;


namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class ExtendedCertificate : Asn1Type
	{
	    static ExtendedCertificate()
	    {
	        Asn1Type.SetKey2(_cmsValues._rtkey);
	    }

		public ExtendedCertificateInfo extendedCertificateInfo;
		public AlgorithmIdentifier signatureAlgorithm;
		public Asn1BitString signature;

		public ExtendedCertificate()
		{
			Init();
		}

		public ExtendedCertificate(ExtendedCertificateInfo extendedCertificateInfo_, AlgorithmIdentifier signatureAlgorithm_, Asn1BitString signature_)
		{
			extendedCertificateInfo = extendedCertificateInfo_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
		}

		public void Init()
		{
			extendedCertificateInfo = null;
			signatureAlgorithm = null;
			signature = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging false, the caller has already read a tag and passes the content
			// length instead.
			int sequenceSetLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Because the fields are cleared first, a missing required element throws with the
			// earlier fields set and the later ones null.
			Init();
			Asn1BerDecodeContext container = new Asn1BerDecodeContext(buffer, sequenceSetLength);
			IntHolder containerDataLength = new IntHolder();
			// The first two elements share the SEQUENCE tag (0, 32, 16), so only their order tells
			// them apart.
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				extendedCertificateInfo = new ExtendedCertificateInfo();
				extendedCertificateInfo.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				signatureAlgorithm = new AlgorithmIdentifier();
				signatureAlgorithm.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// Tag (0, 0, 3) is the universal BIT STRING tag.
			if (container.MatchElemTag(0, 0, 3, containerDataLength, false))
			{
				signature = new Asn1BitString();
				signature.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// A closing end-of-contents tag is read only when the length came back as -9999.
			if (explicitTagging && (sequenceSetLength == -9999))
			    MatchTag(buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// Every field must be non-null, or a NullReferenceException is thrown. Example: parts of
		/// 10, 15 and 175 bytes sum to 200. A SEQUENCE header for length 200 adds one tag byte and
		/// two length bytes, so 203 is returned.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			totalLength += encodedLength = signature.Encode(buffer, true);
			totalLength += encodedLength = signatureAlgorithm.Encode(buffer, true);
			totalLength += encodedLength = extendedCertificateInfo.Encode(buffer, true);
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (extendedCertificateInfo != null)
				extendedCertificateInfo.Print(_out, "extendedCertificateInfo", _level + 1);
			if (signatureAlgorithm != null)
				signatureAlgorithm.Print(_out, "signatureAlgorithm", _level + 1);
			if (signature != null)
				signature.Print(_out, "signature", _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
