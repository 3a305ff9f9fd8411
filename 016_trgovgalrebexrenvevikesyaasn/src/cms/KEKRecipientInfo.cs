/*
 * Holds four required elements (a CMS version, a KEKIdentifier, an AlgorithmIdentifier and an
 * octet string of encrypted key bytes) and converts them to and from BER as one SEQUENCE. Decode
 * matches the INTEGER, SEQUENCE, SEQUENCE and OCTET STRING tags in that order and throws
 * Asn1MissingRequiredException at the first absent one. Encode writes the same four from last to
 * first, since the buffer fills from the end, then adds the SEQUENCE header if explicitTagging is
 * set. KEKIdentifier is decoded and encoded through its own methods, which handle its optional
 * parts.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class KEKRecipientInfo : Asn1Type
	{
	    static KEKRecipientInfo()
	    {
	        SetKey2(_cmsValues._rtkey);
	    }

		public CMSVersion version;
		public KEKIdentifier kekid;
		public AlgorithmIdentifier keyEncryptionAlgorithm;
		public Asn1OctetString encryptedKey;

		public KEKRecipientInfo()
		{
			Init();
		}

		public KEKRecipientInfo(CMSVersion version_, KEKIdentifier kekid_, AlgorithmIdentifier keyEncryptionAlgorithm_, Asn1OctetString encryptedKey_)
		{
			version = version_;
			kekid = kekid_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			encryptedKey = encryptedKey_;
		}

		/// <summary>
		/// Wraps a plain version number in CMSVersion and the raw key bytes in Asn1OctetString.
		/// </summary>
		public KEKRecipientInfo(long version_, KEKIdentifier kekid_, AlgorithmIdentifier keyEncryptionAlgorithm_, byte[] encryptedKey_)
		{
			version = new CMSVersion(version_);
			kekid = kekid_;
			keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
			encryptedKey = new Asn1OctetString(encryptedKey_);
		}

		public void Init()
		{
			version = null;
			kekid = null;
			keyEncryptionAlgorithm = null;
			encryptedKey = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int sequenceSetLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Resetting before decoding keeps values from an earlier decode out; fields decoded
			// before a failure stay set.
			Init();
			Asn1BerDecodeContext container = new Asn1BerDecodeContext(buffer, sequenceSetLength);
			IntHolder containerDataLength = new IntHolder();
			if (container.MatchElemTag(0, 0, 2, containerDataLength, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// kekid and keyEncryptionAlgorithm both start with the SEQUENCE tag (0, 32, 16), so
			// the first one found is always taken as kekid. The order of these two checks must
			// match the schema.
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				kekid = new KEKIdentifier();
				kekid.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				keyEncryptionAlgorithm = new AlgorithmIdentifier();
				keyEncryptionAlgorithm.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// Tag (0, 0, 4) is the universal OCTET STRING tag.
			if (container.MatchElemTag(0, 0, 4, containerDataLength, false))
			{
				encryptedKey = new Asn1OctetString();
				encryptedKey.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (explicitTagging && (sequenceSetLength == -9999))
			    MatchTag(buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// All four fields must be non-null. Otherwise a NullReferenceException is thrown at the
		/// first null one reached, starting from encryptedKey.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			totalLength += encodedLength = encryptedKey.Encode(buffer, true);
			totalLength += encodedLength = keyEncryptionAlgorithm.Encode(buffer, true);
			totalLength += encodedLength = kekid.Encode(buffer, true);
			totalLength += encodedLength = version.Encode(buffer, true);
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}

		/// <summary>
		/// Null fields are skipped, so a partly built object can still be printed.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, "version", _level + 1);
			if (kekid != null)
				kekid.Print(_out, "kekid", _level + 1);
			if (keyEncryptionAlgorithm != null)
				keyEncryptionAlgorithm.Print(_out, "keyEncryptionAlgorithm", _level + 1);
			if (encryptedKey != null)
				encryptedKey.Print(_out, "encryptedKey", _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
