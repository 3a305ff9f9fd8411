/*
 * Holds an evidence record and converts it to and from BER. It has a version, a SEQUENCE of digest
 * algorithms, optional crypto and encryption info under implicit [0] and [1], and an archive
 * time-stamp sequence kept undecoded. Decode clears the fields and then matches each part in
 * order, throwing when a required part is missing. Encode writes the parts from last to first.
 * Equals and GetHashCode compare and hash field by field, and both treat null as a distinct value.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// EvidenceRecord of RFC 4998 (implicit tags); the archive time-stamp sequence is kept whole as an
	/// open type.
	/// </summary>
	public class EvidenceRecord : Asn1Type
	{
		public EvidenceRecord_version version;
		public _SeqOfAlgorithmIdentifier digestAlgorithms;
		/// <summary>
		/// Null when absent; Decode leaves it null if tag [0] is not found, and Encode skips it if
		/// it is null.
		/// </summary>
		public CryptoInfos cryptoInfos;  // optional
		/// <summary>
		/// Optional under tag [1], handled the same way as cryptoInfos.
		/// </summary>
		public EncryptionInfo encryptionInfo;  // optional
		/// <summary>
		/// Decode stores any universal SEQUENCE here without looking inside it.
		/// </summary>
		public Asn1OpenType archiveTimeStampSequence;

		static EvidenceRecord()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public EvidenceRecord()
		{
			Init();
		}

		public EvidenceRecord(EvidenceRecord_version version_, _SeqOfAlgorithmIdentifier digestAlgorithms_, CryptoInfos cryptoInfos_, EncryptionInfo encryptionInfo_, Asn1OpenType archiveTimeStampSequence_)
		{
			version = version_;
			digestAlgorithms = digestAlgorithms_;
			cryptoInfos = cryptoInfos_;
			encryptionInfo = encryptionInfo_;
			archiveTimeStampSequence = archiveTimeStampSequence_;
		}

		/// <summary>
		/// Leaves cryptoInfos and encryptionInfo null, so Encode omits both.
		/// </summary>
		public EvidenceRecord(EvidenceRecord_version version_, _SeqOfAlgorithmIdentifier digestAlgorithms_, Asn1OpenType archiveTimeStampSequence_)
		{
			version = version_;
			digestAlgorithms = digestAlgorithms_;
			archiveTimeStampSequence = archiveTimeStampSequence_;
		}

		public void Init()
		{
			version = null;
			digestAlgorithms = null;
			cryptoInfos = null;
			encryptionInfo = null;
			archiveTimeStampSequence = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clearing first keeps values from an earlier decode into this object from surviving
			// when an optional part is absent this time.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal primitive tag 2 (INTEGER) must come first, otherwise
			// Asn1MissingRequiredException is thrown.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				version = new EvidenceRecord_version();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Universal constructed tag 16, the SEQUENCE of algorithm identifiers.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				digestAlgorithms = new _SeqOfAlgorithmIdentifier();
				digestAlgorithms.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Optional context [0], constructed and implicit: the content is decoded without its
			// own tag. The bytes consumed must equal the length read from the tag, unless that
			// length is -9999.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				int startBC = buffer.ByteCount;
				cryptoInfos = new CryptoInfos();
				cryptoInfos.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

			// Context [1] follows the same implicit-tag and length rule for encryptionInfo.
			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				int startBC = buffer.ByteCount;
				encryptionInfo = new EncryptionInfo();
				encryptionInfo.Decode(buffer, false, lenHolder.mValue);
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

			// The optional parts are tried first, so when they are absent this SEQUENCE tag is the
			// next element read.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				archiveTimeStampSequence = new Asn1OpenType();
				archiveTimeStampSequence.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = archiveTimeStampSequence.Encode(buffer, true);
			totalSize += len;

			if (encryptionInfo != null)
			{
				len = encryptionInfo.Encode(buffer, false);
				// With implicit tagging the inner encode writes only content, and this line puts
				// the [1] tag and length over it.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			if (cryptoInfos != null)
			{
				len = cryptoInfos.Encode(buffer, false);
				// Written after encryptionInfo so that [0] ends up before [1] in the output.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			len = digestAlgorithms.Encode(buffer, true);
			totalSize += len;

			len = version.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			EvidenceRecord other = obj as EvidenceRecord;
			if (other == null)
				return false;
			if (version == null ? other.version != null : !version.Equals(other.version))
				return false;
			if (digestAlgorithms == null ? other.digestAlgorithms != null : !digestAlgorithms.Equals(other.digestAlgorithms))
				return false;
			if (cryptoInfos == null ? other.cryptoInfos != null : !cryptoInfos.Equals(other.cryptoInfos))
				return false;
			if (encryptionInfo == null ? other.encryptionInfo != null : !encryptionInfo.Equals(other.encryptionInfo))
				return false;
			if (archiveTimeStampSequence == null ? other.archiveTimeStampSequence != null : !archiveTimeStampSequence.Equals(other.archiveTimeStampSequence))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Each non-null field folds in as 31*result+hash, in declaration order. With only
			// version (hash 3) set, the result is 34.
			if (version != null)
				result = 31 * result + version.GetHashCode();
			if (digestAlgorithms != null)
				result = 31 * result + digestAlgorithms.GetHashCode();
			if (cryptoInfos != null)
				result = 31 * result + cryptoInfos.GetHashCode();
			if (encryptionInfo != null)
				result = 31 * result + encryptionInfo.GetHashCode();
			if (archiveTimeStampSequence != null)
				result = 31 * result + archiveTimeStampSequence.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// Absent fields are left out of the printout, not printed as empty.
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, nameof(version), _level + 1);
			if (digestAlgorithms != null)
				digestAlgorithms.Print(_out, nameof(digestAlgorithms), _level + 1);
			if (cryptoInfos != null)
				cryptoInfos.Print(_out, nameof(cryptoInfos), _level + 1);
			if (encryptionInfo != null)
				encryptionInfo.Print(_out, nameof(encryptionInfo), _level + 1);
			if (archiveTimeStampSequence != null)
				archiveTimeStampSequence.Print(_out, nameof(archiveTimeStampSequence), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
