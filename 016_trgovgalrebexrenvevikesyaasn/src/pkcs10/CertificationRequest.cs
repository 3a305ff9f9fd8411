/*
 * Represents a signed certificate request as a SEQUENCE of three required parts: the request body,
 * the signature algorithm and the signature bits. Decode reads them in order and throws when any
 * is missing. The first two both begin with a SEQUENCE tag, so only their position tells them
 * apart. Encode emits them in reverse into the backward-filling buffer and adds the outer header
 * only when explicitTagging is true, which lets an enclosing type tag it implicitly.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs10
{
	/// <summary>
	/// CertificationRequest of RFC 2986.
	/// </summary>
	public class CertificationRequest : Asn1Type
	{
		/// <summary>
		/// None of the three fields may be null when Encode runs, because it has no null checks.
		/// </summary>
		public CertificationRequestInfo certificationRequestInfo;
		public AlgorithmIdentifier signatureAlgorithm;
		public Asn1BitString signature;

		static CertificationRequest()
		{
			SetKey2(_pkcs10Values._rtkey);
		}

		public CertificationRequest()
		{
			Init();
		}

		public CertificationRequest(CertificationRequestInfo certificationRequestInfo_, AlgorithmIdentifier signatureAlgorithm_, Asn1BitString signature_)
		{
			certificationRequestInfo = certificationRequestInfo_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
		}

		public void Init()
		{
			certificationRequestInfo = null;
			signatureAlgorithm = null;
			signature = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the SEQUENCE header is matched here. Otherwise implicitLength
			// is the already-known content length.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears any leftover values before the fields are refilled.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// A constructed universal tag 16 (SEQUENCE) in first position is taken as the request
			// body.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				certificationRequestInfo = new CertificationRequestInfo();
				certificationRequestInfo.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				signatureAlgorithm = new AlgorithmIdentifier();
				signatureAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Universal tag 3 (BIT STRING) holds the signature.
			if (context.MatchElemTag(0, 0, 3, lenHolder, false))
			{
				signature = new Asn1BitString();
				signature.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = signature.Encode(buffer, true);
			totalSize += len;

			len = signatureAlgorithm.Encode(buffer, true);
			totalSize += len;

			len = certificationRequestInfo.Encode(buffer, true);
			totalSize += len;

			// For example, components of 500, 15 and 257 bytes give 772. A 4-byte header then
			// brings the return value to 776.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CertificationRequest other = obj as CertificationRequest;
			if (other == null)
				return false;
			if (certificationRequestInfo == null ? other.certificationRequestInfo != null : !certificationRequestInfo.Equals(other.certificationRequestInfo))
				return false;
			if (signatureAlgorithm == null ? other.signatureAlgorithm != null : !signatureAlgorithm.Equals(other.signatureAlgorithm))
				return false;
			if (signature == null ? other.signature != null : !signature.Equals(other.signature))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Same fold as the other types: start at 1, then multiply by 31 and add each non-null
			// field's hash in declaration order.
			int result = 1;
			if (certificationRequestInfo != null)
				result = 31 * result + certificationRequestInfo.GetHashCode();
			if (signatureAlgorithm != null)
				result = 31 * result + signatureAlgorithm.GetHashCode();
			if (signature != null)
				result = 31 * result + signature.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// Prints the fields in declaration order, each one level deeper, inside `name ::= {`
			// and a closing brace.
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (certificationRequestInfo != null)
				certificationRequestInfo.Print(_out, nameof(certificationRequestInfo), _level + 1);
			if (signatureAlgorithm != null)
				signatureAlgorithm.Print(_out, nameof(signatureAlgorithm), _level + 1);
			if (signature != null)
				signature.Print(_out, nameof(signature), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
