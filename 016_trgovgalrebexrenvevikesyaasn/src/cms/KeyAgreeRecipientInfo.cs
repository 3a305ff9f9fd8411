/*
 * Holds one key-agreement recipient entry and converts it to and from BER. The fields are version,
 * originator under explicit [0], an optional ukm under explicit [1], the key-encryption algorithm
 * and the encrypted keys. Decode clears the fields, then matches each part in order and throws
 * Asn1MissingRequiredException for a missing required one. Encode writes the parts last to first,
 * wrapping originator and ukm in their context tags. Equals and GetHashCode go field by field.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// KeyAgreeRecipientInfo of RFC 5652.
	/// </summary>
	public class KeyAgreeRecipientInfo : Asn1Type
	{
		public CMSVersion version;
		public OriginatorIdentifierOrKey originator;
		/// <summary>
		/// Null when absent; Encode then writes no [1].
		/// </summary>
		public Asn1OctetString ukm;  // optional
		public AlgorithmIdentifier keyEncryptionAlgorithm;
		public RecipientEncryptedKeys recipientEncryptedKeys;

		static KeyAgreeRecipientInfo()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public KeyAgreeRecipientInfo()
		{
			Init();
		}

		public KeyAgreeRecipientInfo(CMSVersion version_, OriginatorIdentifierOrKey originator_, Asn1OctetString ukm_, AlgorithmIdentifier keyEncryptionAlgorithm_, RecipientEncryptedKeys recipientEncryptedKeys_)
		{
			version = version_;
			originator = originator_;
			ukm = ukm_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			recipientEncryptedKeys = recipientEncryptedKeys_;
		}

		/// <summary>
		/// Leaves ukm null, so encoding omits tag [1].
		/// </summary>
		public KeyAgreeRecipientInfo(CMSVersion version_, OriginatorIdentifierOrKey originator_, AlgorithmIdentifier keyEncryptionAlgorithm_, RecipientEncryptedKeys recipientEncryptedKeys_)
		{
			version = version_;
			originator = originator_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			recipientEncryptedKeys = recipientEncryptedKeys_;
		}

		public void Init()
		{
			version = null;
			originator = null;
			ukm = null;
			keyEncryptionAlgorithm = null;
			recipientEncryptedKeys = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Resets every field so a reused object keeps nothing from an earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal INTEGER (tag 2) must be the first component.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Required [0], explicit: the tag wraps a complete encoding, so originator decodes
			// with its own tagging inside. When the length is -9999, an end-of-contents tag is
			// also consumed after the value.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				originator = new OriginatorIdentifierOrKey();
				originator.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Optional [1], explicit like [0]. If it is absent, decoding goes straight on to the
			// algorithm SEQUENCE.
			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				ukm = new Asn1OctetString();
				ukm.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			// Two universal SEQUENCEs follow; position alone tells the algorithm identifier from
			// the key list.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				keyEncryptionAlgorithm = new AlgorithmIdentifier();
				keyEncryptionAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				recipientEncryptedKeys = new RecipientEncryptedKeys();
				recipientEncryptedKeys.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = recipientEncryptedKeys.Encode(buffer, true);
			totalSize += len;

			len = keyEncryptionAlgorithm.Encode(buffer, true);
			totalSize += len;

			if (ukm != null)
			{
				len = ukm.Encode(buffer, true);
				// The inner value carries its own tag, and [1] is added outside it as an explicit
				// wrapper.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			len = originator.Encode(buffer, true);
			// Explicit [0] around originator; because the buffer is filled from the end, it goes
			// in after ukm so that it comes before ukm in the output.
			len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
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
			KeyAgreeRecipientInfo other = obj as KeyAgreeRecipientInfo;
			if (other == null)
				return false;
			if (version == null ? other.version != null : !version.Equals(other.version))
				return false;
			if (originator == null ? other.originator != null : !originator.Equals(other.originator))
				return false;
			if (ukm == null ? other.ukm != null : !ukm.Equals(other.ukm))
				return false;
			if (keyEncryptionAlgorithm == null ? other.keyEncryptionAlgorithm != null : !keyEncryptionAlgorithm.Equals(other.keyEncryptionAlgorithm))
				return false;
			if (recipientEncryptedKeys == null ? other.recipientEncryptedKeys != null : !recipientEncryptedKeys.Equals(other.recipientEncryptedKeys))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// With only version (hash 2) and originator (hash 9) set, the result is 31*(31*1+2)+9
			// = 1032.
			if (version != null)
				result = 31 * result + version.GetHashCode();
			if (originator != null)
				result = 31 * result + originator.GetHashCode();
			if (ukm != null)
				result = 31 * result + ukm.GetHashCode();
			if (keyEncryptionAlgorithm != null)
				result = 31 * result + keyEncryptionAlgorithm.GetHashCode();
			if (recipientEncryptedKeys != null)
				result = 31 * result + recipientEncryptedKeys.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			// Fields that are null are skipped in the printout.
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, nameof(version), _level + 1);
			if (originator != null)
				originator.Print(_out, nameof(originator), _level + 1);
			if (ukm != null)
				ukm.Print(_out, nameof(ukm), _level + 1);
			if (keyEncryptionAlgorithm != null)
				keyEncryptionAlgorithm.Print(_out, nameof(keyEncryptionAlgorithm), _level + 1);
			if (recipientEncryptedKeys != null)
				recipientEncryptedKeys.Print(_out, nameof(recipientEncryptedKeys), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
