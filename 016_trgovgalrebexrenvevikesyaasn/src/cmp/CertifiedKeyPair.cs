/*
 * Holds a SEQUENCE of an untagged CertOrEncCert and two optional explicitly tagged fields, [0]
 * privateKey and [1] publicationInfo, and converts it to and from BER. Decode reads the first
 * field whenever the enclosing length is not used up, then probes for each context tag in turn.
 * Encode writes the fields last to first and wraps each optional field in its context tag.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.crmf;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// CertifiedKeyPair of RFC 4210: the certificate or encrypted certificate, with an optional private
	/// key and publication information.
	/// </summary>
	public class CertifiedKeyPair : Asn1Type
	{
		public CertOrEncCert certOrEncCert;
		public EncryptedValue privateKey;  // optional
		public PKIPublicationInfo publicationInfo;  // optional

		static CertifiedKeyPair()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public CertifiedKeyPair()
		{
			Init();
		}

		public CertifiedKeyPair(CertOrEncCert certOrEncCert_, EncryptedValue privateKey_, PKIPublicationInfo publicationInfo_)
		{
			certOrEncCert = certOrEncCert_;
			privateKey = privateKey_;
			publicationInfo = publicationInfo_;
		}

		public CertifiedKeyPair(CertOrEncCert certOrEncCert_)
		{
			certOrEncCert = certOrEncCert_;
		}

		public void Init()
		{
			certOrEncCert = null;
			privateKey = null;
			publicationInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// certOrEncCert is untagged, so its tag is peeked and it reads the tag itself.
			if (!context.Expired())
			{
				certOrEncCert = new CertOrEncCert();
				certOrEncCert.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Context-specific constructed [0] (class 0x80, form 0x20) marks privateKey; if it is
			// absent, privateKey stays null from Init.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				privateKey = new EncryptedValue();
				privateKey.Decode(buffer, true, lenHolder.mValue);
				// The sentinel -9999 is followed by reading an end-of-contents marker, which BER
				// places after an indefinite-length value; without this, those bytes would sit in
				// front of the next field.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			// [1] is probed after [0]; if it is absent, publicationInfo stays null from Init.
			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				publicationInfo = new PKIPublicationInfo();
				publicationInfo.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (publicationInfo != null)
			{
				len = publicationInfo.Encode(buffer, true);
				// The tag and length are written after the content because the buffer grows
				// backwards, so they end up in front of it; for example, 20 content bytes plus a
				// 2-byte header give a len of 22.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			if (privateKey != null)
			{
				len = privateKey.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			// certOrEncCert is required and is used without a null check, so it must be set before
			// encoding.
			len = certOrEncCert.Encode(buffer, true);
			totalSize += len;

			// With false, only the contents are counted and the caller supplies the outer tag;
			// with true, the SEQUENCE header is added to the total.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CertifiedKeyPair other = obj as CertifiedKeyPair;
			if (other == null)
				return false;
			if (certOrEncCert == null ? other.certOrEncCert != null : !certOrEncCert.Equals(other.certOrEncCert))
				return false;
			if (privateKey == null ? other.privateKey != null : !privateKey.Equals(other.privateKey))
				return false;
			if (publicationInfo == null ? other.publicationInfo != null : !publicationInfo.Equals(other.publicationInfo))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (certOrEncCert != null)
				result = 31 * result + certOrEncCert.GetHashCode();
			if (privateKey != null)
				result = 31 * result + privateKey.GetHashCode();
			if (publicationInfo != null)
				result = 31 * result + publicationInfo.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (certOrEncCert != null)
				certOrEncCert.Print(_out, nameof(certOrEncCert), _level + 1);
			if (privateKey != null)
				privateKey.Print(_out, nameof(privateKey), _level + 1);
			if (publicationInfo != null)
				publicationInfo.Print(_out, nameof(publicationInfo), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
