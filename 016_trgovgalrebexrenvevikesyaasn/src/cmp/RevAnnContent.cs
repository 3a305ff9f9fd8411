/*
 * Holds a five-field SEQUENCE of a status integer, a certificate id, two generalized times and
 * optional extensions, and converts it to and from BER. Decode requires the first four fields in a
 * fixed order and throws when any is missing, then takes a trailing SEQUENCE as crlDetails. Encode
 * writes the fields in reverse onto a backward-growing buffer. Equals and GetHashCode compare
 * field by field and treat two nulls as equal.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// RevAnnContent of RFC 4210: a revocation announcement.
	/// </summary>
	public class RevAnnContent : Asn1Type
	{
		public PKIStatus status;
		public CertId certId;
		public Asn1GeneralizedTime willBeRevokedAt;
		public Asn1GeneralizedTime badSinceDate;
		public Extensions crlDetails;  // optional

		static RevAnnContent()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public RevAnnContent()
		{
			Init();
		}

		public RevAnnContent(PKIStatus status_, CertId certId_, Asn1GeneralizedTime willBeRevokedAt_, Asn1GeneralizedTime badSinceDate_, Extensions crlDetails_)
		{
			status = status_;
			certId = certId_;
			willBeRevokedAt = willBeRevokedAt_;
			badSinceDate = badSinceDate_;
			crlDetails = crlDetails_;
		}

		/// <summary>
		/// Leaves crlDetails null, so Encode omits it.
		/// </summary>
		public RevAnnContent(PKIStatus status_, CertId certId_, Asn1GeneralizedTime willBeRevokedAt_, Asn1GeneralizedTime badSinceDate_)
		{
			status = status_;
			certId = certId_;
			willBeRevokedAt = willBeRevokedAt_;
			badSinceDate = badSinceDate_;
		}

		public void Init()
		{
			status = null;
			certId = null;
			willBeRevokedAt = null;
			badSinceDate = null;
			crlDetails = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Resetting first means that a field absent from this input cannot survive from an
			// earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// status is read as a universal INTEGER (class 0, form 0, number 2).
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				status = new PKIStatus();
				status.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// certId must follow as a universal constructed SEQUENCE.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				certId = new CertId();
				certId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Both times share the universal GeneralizedTime tag (number 24), so only position
			// tells them apart: the first match is willBeRevokedAt and the second is badSinceDate.
			// Swapping these blocks would swap the fields.
			if (context.MatchElemTag(0, 0, 24, lenHolder, false))
			{
				willBeRevokedAt = new Asn1GeneralizedTime();
				willBeRevokedAt.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 0, 24, lenHolder, false))
			{
				badSinceDate = new Asn1GeneralizedTime();
				badSinceDate.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// A trailing SEQUENCE, if present, becomes crlDetails; otherwise the field stays null.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				crlDetails = new Extensions();
				crlDetails.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (crlDetails != null)
			{
				len = crlDetails.Encode(buffer, true);
				totalSize += len;
			}

			// The four required fields are dereferenced without checks, so each must be set before
			// encoding.
			len = badSinceDate.Encode(buffer, true);
			totalSize += len;

			len = willBeRevokedAt.Encode(buffer, true);
			totalSize += len;

			len = certId.Encode(buffer, true);
			totalSize += len;

			// status is written last so that it comes first in the output, matching the order in
			// which Decode reads it.
			len = status.Encode(buffer, true);
			totalSize += len;

			// With explicitTagging false, the caller gets only the contents length and must supply
			// the outer tag itself.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			RevAnnContent other = obj as RevAnnContent;
			if (other == null)
				return false;
			if (status == null ? other.status != null : !status.Equals(other.status))
				return false;
			if (certId == null ? other.certId != null : !certId.Equals(other.certId))
				return false;
			if (willBeRevokedAt == null ? other.willBeRevokedAt != null : !willBeRevokedAt.Equals(other.willBeRevokedAt))
				return false;
			if (badSinceDate == null ? other.badSinceDate != null : !badSinceDate.Equals(other.badSinceDate))
				return false;
			if (crlDetails == null ? other.crlDetails != null : !crlDetails.Equals(other.crlDetails))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Each present field folds in as 31 * result + hash, so order matters: a status hash
			// of 1 and then a certId hash of 2 give 31 * (31 + 1) + 2 = 994.
			if (status != null)
				result = 31 * result + status.GetHashCode();
			if (certId != null)
				result = 31 * result + certId.GetHashCode();
			if (willBeRevokedAt != null)
				result = 31 * result + willBeRevokedAt.GetHashCode();
			if (badSinceDate != null)
				result = 31 * result + badSinceDate.GetHashCode();
			if (crlDetails != null)
				result = 31 * result + crlDetails.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (status != null)
				status.Print(_out, nameof(status), _level + 1);
			if (certId != null)
				certId.Print(_out, nameof(certId), _level + 1);
			if (willBeRevokedAt != null)
				willBeRevokedAt.Print(_out, nameof(willBeRevokedAt), _level + 1);
			if (badSinceDate != null)
				badSinceDate.Print(_out, nameof(badSinceDate), _level + 1);
			if (crlDetails != null)
				crlDetails.Print(_out, nameof(crlDetails), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
