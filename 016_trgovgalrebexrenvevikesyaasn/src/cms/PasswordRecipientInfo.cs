/*
 * Holds a version, an optional key-derivation algorithm, a key-encryption algorithm and an
 * encrypted key, and converts them to and from a BER SEQUENCE in that order. Decode resets all
 * four fields, then matches each element's tag in turn. The version, key-encryption algorithm and
 * encrypted key are required, while the key-derivation algorithm is recognised only by a
 * context-specific [0] tag and stays null when absent. Encode writes the fields last to first into
 * a buffer that fills from the end, and puts the [0] tag around the derivation algorithm only when
 * it is present. The three-argument constructor leaves keyDerivationAlgorithm null.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// PasswordRecipientInfo of RFC 5652.
	/// </summary>
	public class PasswordRecipientInfo : Asn1Type
	{
		public CMSVersion version;
		public AlgorithmIdentifier keyDerivationAlgorithm;  // optional
		public AlgorithmIdentifier keyEncryptionAlgorithm;
		public Asn1OctetString encryptedKey;

		static PasswordRecipientInfo()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public PasswordRecipientInfo()
		{
			Init();
		}

		public PasswordRecipientInfo(CMSVersion version_, AlgorithmIdentifier keyDerivationAlgorithm_, AlgorithmIdentifier keyEncryptionAlgorithm_, Asn1OctetString encryptedKey_)
		{
			version = version_;
			keyDerivationAlgorithm = keyDerivationAlgorithm_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			encryptedKey = encryptedKey_;
		}

		public PasswordRecipientInfo(CMSVersion version_, AlgorithmIdentifier keyEncryptionAlgorithm_, Asn1OctetString encryptedKey_)
		{
			version = version_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			encryptedKey = encryptedKey_;
		}

		public void Init()
		{
			version = null;
			keyDerivationAlgorithm = null;
			keyEncryptionAlgorithm = null;
			encryptedKey = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging off, the caller has already read the SEQUENCE tag and passes
			// the content length in implicitLength.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The version must be a universal INTEGER (tag 2), or decoding throws before any other
			// field is read.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// 0x80 is the context-specific class and 0x20 the constructed form, so this matches
			// tag [0]. There is no else branch, so a missing [0] element leaves
			// keyDerivationAlgorithm null and decoding moves on to the next field.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				int startBC = buffer.ByteCount;
				keyDerivationAlgorithm = new AlgorithmIdentifier();
				// The [0] tag takes the place of AlgorithmIdentifier's own SEQUENCE tag. Decode is
				// therefore called with explicit tagging off, using the length from the [0]
				// header.
				keyDerivationAlgorithm.Decode(buffer, false, lenHolder.mValue);
				// The bytes consumed must equal the length announced in the [0] header, or
				// Asn1InvalidLengthException is thrown. The check is skipped when the held length
				// is -9999.
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}

			// The key-encryption algorithm is required and must be a universal constructed
			// SEQUENCE.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				keyEncryptionAlgorithm = new AlgorithmIdentifier();
				keyEncryptionAlgorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The encrypted key must follow as a universal OCTET STRING (tag 4).
			if (context.MatchElemTag(0, 0, 4, lenHolder, false))
			{
				encryptedKey = new Asn1OctetString();
				encryptedKey.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = encryptedKey.Encode(buffer, true);
			totalSize += len;

			len = keyEncryptionAlgorithm.Encode(buffer, true);
			totalSize += len;

			if (keyDerivationAlgorithm != null)
			{
				// Mirrors decoding: the algorithm is encoded without its own SEQUENCE header, the
				// constructed [0] tag and length are written in front of the content, and those
				// header bytes are added to len.
				len = keyDerivationAlgorithm.Encode(buffer, false);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			// The version is written last because it comes first in the SEQUENCE. version,
			// keyEncryptionAlgorithm and encryptedKey are not null-checked and must be set before
			// Encode.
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
			PasswordRecipientInfo other = obj as PasswordRecipientInfo;
			if (other == null)
				return false;
			if (version == null ? other.version != null : !version.Equals(other.version))
				return false;
			if (keyDerivationAlgorithm == null ? other.keyDerivationAlgorithm != null : !keyDerivationAlgorithm.Equals(other.keyDerivationAlgorithm))
				return false;
			if (keyEncryptionAlgorithm == null ? other.keyEncryptionAlgorithm != null : !keyEncryptionAlgorithm.Equals(other.keyEncryptionAlgorithm))
				return false;
			if (encryptedKey == null ? other.encryptedKey != null : !encryptedKey.Equals(other.encryptedKey))
				return false;
			return true;
		}

		/// <summary>
		/// Null fields add nothing. Example: only the version set, hashing to v, gives 31 + v.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (version != null)
				result = 31 * result + version.GetHashCode();
			if (keyDerivationAlgorithm != null)
				result = 31 * result + keyDerivationAlgorithm.GetHashCode();
			if (keyEncryptionAlgorithm != null)
				result = 31 * result + keyEncryptionAlgorithm.GetHashCode();
			if (encryptedKey != null)
				result = 31 * result + encryptedKey.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, nameof(version), _level + 1);
			if (keyDerivationAlgorithm != null)
				keyDerivationAlgorithm.Print(_out, nameof(keyDerivationAlgorithm), _level + 1);
			if (keyEncryptionAlgorithm != null)
				keyEncryptionAlgorithm.Print(_out, nameof(keyEncryptionAlgorithm), _level + 1);
			if (encryptedKey != null)
				encryptedKey.Print(_out, nameof(encryptedKey), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
