/*
 * Holds an RFC 3161 MessageImprint as a two-field SEQUENCE and converts it to and from BER through
 * the Asn1Type contract of the ASN.1 runtime. Decode reads the AlgorithmIdentifier and then the
 * OCTET STRING, in that order, and fails if either is missing. Encode writes them in reverse
 * because the encode buffer grows from its end. Equals, GetHashCode and Print accept null fields
 * instead of failing on them.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.pkixtsp
{
	/// <summary>
	/// MessageImprint of RFC 3161: the hash algorithm and the hash of the time-stamped data.
	/// </summary>
	public class MessageImprint : Asn1Type
	{
		public AlgorithmIdentifier hashAlgorithm;
		public Asn1OctetString hashedMessage;

		static MessageImprint()
		{
			SetKey2(_pkixtspValues._rtkey);
		}

		public MessageImprint()
		{
			Init();
		}

		public MessageImprint(AlgorithmIdentifier hashAlgorithm_, Asn1OctetString hashedMessage_)
		{
			hashAlgorithm = hashAlgorithm_;
			hashedMessage = hashedMessage_;
		}

		public void Init()
		{
			hashAlgorithm = null;
			hashedMessage = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// When explicitTagging is false, the caller has already consumed the tag and passes
			// the content length in implicitLength. Otherwise the SEQUENCE tag is matched here and
			// its length is used.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clearing both fields first means that values from an earlier decode on a reused
			// instance never survive into this one.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The context limits reads to len bytes. Tag (universal 0, constructed 32, number 16)
			// is SEQUENCE, and a missing or different tag throws.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				hashAlgorithm = new AlgorithmIdentifier();
				hashAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				hashedMessage = new Asn1OctetString();
				hashedMessage.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Both fields must be set, because a null one throws when its Encode is called.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = hashedMessage.Encode(buffer, true);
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
			MessageImprint other = obj as MessageImprint;
			if (other == null)
				return false;
			if (hashAlgorithm == null ? other.hashAlgorithm != null : !hashAlgorithm.Equals(other.hashAlgorithm))
				return false;
			if (hashedMessage == null ? other.hashedMessage != null : !hashedMessage.Equals(other.hashedMessage))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Null fields are skipped rather than hashed as zero. With field hashes 5 and 7 the
			// result is 31*(31*1+5)+7 = 1123.
			if (hashAlgorithm != null)
				result = 31 * result + hashAlgorithm.GetHashCode();
			if (hashedMessage != null)
				result = 31 * result + hashedMessage.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (hashAlgorithm != null)
				hashAlgorithm.Print(_out, nameof(hashAlgorithm), _level + 1);
			if (hashedMessage != null)
				hashedMessage.Print(_out, nameof(hashedMessage), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
