/*
 * Holds one RecipientEncryptedKey and converts it to and from BER as a SEQUENCE of the recipient
 * identifier followed by an OCTET STRING. Decode reads the two parts in that order and fails if
 * either is absent. Encode writes them in reverse, since the buffer fills from its end. Each part
 * handles its own tag; the SEQUENCE tag is read or written only under explicit tagging.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// RecipientEncryptedKey of RFC 5652: the recipient's identifier and its encrypted key.
	/// </summary>
	public class RecipientEncryptedKey : Asn1Type
	{
		/// <summary>
		/// Both fields are required: Encode calls into each one without a null check.
		/// </summary>
		public KeyAgreeRecipientIdentifier rid;
		public Asn1OctetString encryptedKey;

		static RecipientEncryptedKey()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public RecipientEncryptedKey()
		{
			Init();
		}

		public RecipientEncryptedKey(KeyAgreeRecipientIdentifier rid_, Asn1OctetString encryptedKey_)
		{
			rid = rid_;
			encryptedKey = encryptedKey_;
		}

		public void Init()
		{
			rid = null;
			encryptedKey = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears both fields so that an object decoded again holds only what this call reads.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// rid is untagged, so its tag is peeked and it reads the tag itself.
			if (!context.Expired())
			{
				rid = new KeyAgreeRecipientIdentifier();
				rid.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The key is taken only if the next element has the universal OCTET STRING tag;
			// anything else means the required field is missing.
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

			len = rid.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			RecipientEncryptedKey other = obj as RecipientEncryptedKey;
			if (other == null)
				return false;
			if (rid == null ? other.rid != null : !rid.Equals(other.rid))
				return false;
			if (encryptedKey == null ? other.encryptedKey != null : !encryptedKey.Equals(other.encryptedKey))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// With rid hashing to 5 and encryptedKey to 7, the result is 31*(31*1+5)+7 = 1123; a
			// null field is skipped rather than hashed.
			int result = 1;
			if (rid != null)
				result = 31 * result + rid.GetHashCode();
			if (encryptedKey != null)
				result = 31 * result + encryptedKey.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (rid != null)
				rid.Print(_out, nameof(rid), _level + 1);
			if (encryptedKey != null)
				encryptedKey.Print(_out, nameof(encryptedKey), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
