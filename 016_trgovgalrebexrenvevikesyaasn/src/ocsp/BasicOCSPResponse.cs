/*
 * Represents the signed wrapper of an OCSP response as a SEQUENCE of response data, a signature
 * algorithm, signature bits and an optional certificate list under context tag [0]. Decode reads
 * the components strictly in that order through one decode context and throws when a required one
 * is absent. Encode writes them in reverse, because the buffer grows backwards, and then prepends
 * the SEQUENCE header when asked to. Equals, GetHashCode and Print walk the same four fields and
 * treat null as an ordinary value.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{
	/// <summary>
	/// BasicOCSPResponse of RFC 6960: the signed response data, the signature algorithm and value, and
	/// optional certificates under explicit [0].
	/// </summary>
	public class BasicOCSPResponse : Asn1Type
	{
		public ResponseData tbsResponseData;
		public AlgorithmIdentifier signatureAlgorithm;
		public Asn1BitString signature;
		public _SeqOfCertificate certs;  // optional

		static BasicOCSPResponse()
		{
			SetKey2(_ocspValues._rtkey);
		}

		public BasicOCSPResponse()
		{
			Init();
		}

		public BasicOCSPResponse(ResponseData tbsResponseData_, AlgorithmIdentifier signatureAlgorithm_, Asn1BitString signature_, _SeqOfCertificate certs_)
		{
			tbsResponseData = tbsResponseData_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
			certs = certs_;
		}

		/// <summary>
		/// This constructor leaves certs null, which Encode treats as absent.
		/// </summary>
		public BasicOCSPResponse(ResponseData tbsResponseData_, AlgorithmIdentifier signatureAlgorithm_, Asn1BitString signature_)
		{
			tbsResponseData = tbsResponseData_;
			signatureAlgorithm = signatureAlgorithm_;
			signature = signature_;
		}

		public void Init()
		{
			tbsResponseData = null;
			signatureAlgorithm = null;
			signature = null;
			certs = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the SEQUENCE tag is matched here and its length is taken from
			// it. Otherwise the caller has already consumed a tag and passes the content length
			// in.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears the fields first so that a reused instance cannot keep a certs value from an
			// earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Class 0, form 32 (constructed), id 16 is a universal SEQUENCE. ResponseData and
			// AlgorithmIdentifier both start with this tag, so only their position tells them
			// apart.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				tbsResponseData = new ResponseData();
				tbsResponseData.Decode(buffer, true, lenHolder.mValue);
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

			// Universal tag 3 is BIT STRING.
			if (context.MatchElemTag(0, 0, 3, lenHolder, false))
			{
				signature = new Asn1BitString();
				signature.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// A constructed context tag [0] wraps the certificate list, whose content still
			// carries its own SEQUENCE tag, so certs decodes with explicit tagging. If the tag is
			// absent, certs stays null and no error is raised.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				certs = new _SeqOfCertificate();
				certs.Decode(buffer, true, lenHolder.mValue);
				// When the reported length is -9999, the wrapper is closed by an end-of-contents
				// tag, which is consumed here.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

		}

		/// <summary>
		/// Encode requires tbsResponseData, signatureAlgorithm and signature to be set, since each
		/// is called without a null check. Only certs may stay null.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (certs != null)
			{
				len = certs.Encode(buffer, true);
				// Wraps the encoded list in the [0] header, so len counts both. For example, a
				// 300-byte list plus a 4-byte header gives 304.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			len = signature.Encode(buffer, true);
			totalSize += len;

			len = signatureAlgorithm.Encode(buffer, true);
			totalSize += len;

			len = tbsResponseData.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			BasicOCSPResponse other = obj as BasicOCSPResponse;
			if (other == null)
				return false;
			// A null field compares equal only to a null field.
			if (tbsResponseData == null ? other.tbsResponseData != null : !tbsResponseData.Equals(other.tbsResponseData))
				return false;
			if (signatureAlgorithm == null ? other.signatureAlgorithm != null : !signatureAlgorithm.Equals(other.signatureAlgorithm))
				return false;
			if (signature == null ? other.signature != null : !signature.Equals(other.signature))
				return false;
			if (certs == null ? other.certs != null : !certs.Equals(other.certs))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Starts at 1 and folds in each non-null field with factor 31 in declaration order.
			// Null fields are skipped rather than counted as 0.
			int result = 1;
			if (tbsResponseData != null)
				result = 31 * result + tbsResponseData.GetHashCode();
			if (signatureAlgorithm != null)
				result = 31 * result + signatureAlgorithm.GetHashCode();
			if (signature != null)
				result = 31 * result + signature.GetHashCode();
			if (certs != null)
				result = 31 * result + certs.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (tbsResponseData != null)
				tbsResponseData.Print(_out, nameof(tbsResponseData), _level + 1);
			if (signatureAlgorithm != null)
				signatureAlgorithm.Print(_out, nameof(signatureAlgorithm), _level + 1);
			if (signature != null)
				signature.Print(_out, nameof(signature), _level + 1);
			if (certs != null)
				certs.Print(_out, nameof(certs), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
