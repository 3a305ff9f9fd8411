/*
 * Pairs an algorithm identifier with an octet-string hash value and converts them to and from a
 * BER SEQUENCE. Decode clears both fields, then requires the algorithm's SEQUENCE element followed
 * by the OCTET STRING, in that order. Encode writes them in reverse into a buffer that fills from
 * the end, and adds the outer SEQUENCE header only when explicitTagging is set. OtherHash uses
 * this type as its second alternative and decodes it with explicit tagging.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherHashAlgAndValue of RFC 5126.
	/// </summary>
	public class OtherHashAlgAndValue : Asn1Type
	{
		public AlgorithmIdentifier hashAlgorithm;
		public Asn1OctetString hashValue;

		static OtherHashAlgAndValue()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherHashAlgAndValue()
		{
			Init();
		}

		public OtherHashAlgAndValue(AlgorithmIdentifier hashAlgorithm_, Asn1OctetString hashValue_)
		{
			hashAlgorithm = hashAlgorithm_;
			hashValue = hashValue_;
		}

		public void Init()
		{
			hashAlgorithm = null;
			hashValue = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The algorithm identifier must come first as a constructed universal SEQUENCE (form
			// 32, number 16). A missing or differently tagged element throws.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				hashAlgorithm = new AlgorithmIdentifier();
				hashAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The hash value must come next as a universal OCTET STRING (tag 4), or decoding
			// throws.
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				hashValue = new Asn1OctetString();
				hashValue.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// Both fields are dereferenced without a check and must be set. The returned count covers
		/// the content and, when explicitTagging is set, the SEQUENCE tag and length bytes as well.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = hashValue.Encode(buffer, true);
			totalSize += len;

			len = hashAlgorithm.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherHashAlgAndValue other = obj as OtherHashAlgAndValue;
			if (other == null)
				return false;
			if (hashAlgorithm == null ? other.hashAlgorithm != null : !hashAlgorithm.Equals(other.hashAlgorithm))
				return false;
			if (hashValue == null ? other.hashValue != null : !hashValue.Equals(other.hashValue))
				return false;
			return true;
		}

		/// <summary>
		/// Example: if the two fields hash to a and b, the result is 31 * (31 + a) + b. A null
		/// field is skipped rather than counted as zero.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (hashAlgorithm != null)
				result = 31 * result + hashAlgorithm.GetHashCode();
			if (hashValue != null)
				result = 31 * result + hashValue.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (hashAlgorithm != null)
				hashAlgorithm.Print(_out, nameof(hashAlgorithm), _level + 1);
			if (hashValue != null)
				hashValue.Print(_out, nameof(hashValue), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
