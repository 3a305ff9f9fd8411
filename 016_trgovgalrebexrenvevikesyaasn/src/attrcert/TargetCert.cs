/*
 * Holds a SEQUENCE of a required IssuerSerial followed by an optional GeneralName and an optional
 * ObjectDigestInfo, and converts it to and from BER. Decode reads the fields in order within the
 * enclosing length and recognises the untagged name by the value of the next tag. Encode writes
 * the fields in reverse onto a backward-growing buffer and adds the SEQUENCE header only when
 * explicit tagging is requested. Equals, GetHashCode and Print treat an absent optional field as
 * null.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	/// <summary>
	/// TargetCert of RFC 5755.
	/// </summary>
	public class TargetCert : Asn1Type
	{
		public IssuerSerial targetCertificate;
		public GeneralName targetName;  // optional
		public ObjectDigestInfo certDigestInfo;  // optional

		static TargetCert()
		{
			SetKey2(_attrcertValues._rtkey);
		}

		public TargetCert()
		{
			Init();
		}

		public TargetCert(IssuerSerial targetCertificate_, GeneralName targetName_, ObjectDigestInfo certDigestInfo_)
		{
			targetCertificate = targetCertificate_;
			targetName = targetName_;
			certDigestInfo = certDigestInfo_;
		}

		/// <summary>
		/// Leaves both optional fields null, so Encode omits them.
		/// </summary>
		public TargetCert(IssuerSerial targetCertificate_)
		{
			targetCertificate = targetCertificate_;
		}

		public void Init()
		{
			targetCertificate = null;
			targetName = null;
			certDigestInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears all fields so that a reused instance does not keep optional values from an
			// earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The first element must be a universal constructed SEQUENCE (class 0, form 32, number
			// 16); anything else means the required field is missing.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				targetCertificate = new IssuerSerial();
				targetCertificate.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// targetName is untagged, so its tag is peeked and it reads the tag itself.
			Asn1Tag tag_targetName = context.Expired() ? null : buffer.PeekTag();
			// The nine accepted tags are context-specific numbers 0 to 8, constructed for 0, 3, 4
			// and 5 and primitive for the rest. Any other tag, or no bytes left, leaves targetName
			// null and decoding moves on.
			if (tag_targetName != null && (tag_targetName.Equals(128, 32, 0) || tag_targetName.Equals(128, 0, 1) || tag_targetName.Equals(128, 0, 2) || tag_targetName.Equals(128, 32, 3) || tag_targetName.Equals(128, 32, 4) || tag_targetName.Equals(128, 32, 5) || tag_targetName.Equals(128, 0, 6) || tag_targetName.Equals(128, 0, 7) || tag_targetName.Equals(128, 0, 8)))
			{
				targetName = new GeneralName();
				targetName.Decode(buffer, true, 0);
			}

			// A following SEQUENCE is taken as certDigestInfo; if none follows, the field stays
			// null.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				certDigestInfo = new ObjectDigestInfo();
				certDigestInfo.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (certDigestInfo != null)
			{
				len = certDigestInfo.Encode(buffer, true);
				totalSize += len;
			}

			if (targetName != null)
			{
				len = targetName.Encode(buffer, true);
				totalSize += len;
			}

			// targetCertificate is required and is dereferenced without a check, so it must be set
			// before encoding.
			len = targetCertificate.Encode(buffer, true);
			totalSize += len;

			// With false, as an enclosing implicit tag passes, only the contents length is
			// returned; with true, the SEQUENCE tag and length are prefixed and counted.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			TargetCert other = obj as TargetCert;
			if (other == null)
				return false;
			if (targetCertificate == null ? other.targetCertificate != null : !targetCertificate.Equals(other.targetCertificate))
				return false;
			if (targetName == null ? other.targetName != null : !targetName.Equals(other.targetName))
				return false;
			if (certDigestInfo == null ? other.certDigestInfo != null : !certDigestInfo.Equals(other.certDigestInfo))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Absent fields add nothing: with only targetCertificate set and its hash h, the
			// result is 31 + h.
			int result = 1;
			if (targetCertificate != null)
				result = 31 * result + targetCertificate.GetHashCode();
			if (targetName != null)
				result = 31 * result + targetName.GetHashCode();
			if (certDigestInfo != null)
				result = 31 * result + certDigestInfo.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (targetCertificate != null)
				targetCertificate.Print(_out, nameof(targetCertificate), _level + 1);
			if (targetName != null)
				targetName.Print(_out, nameof(targetName), _level + 1);
			if (certDigestInfo != null)
				certDigestInfo.Print(_out, nameof(certDigestInfo), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
