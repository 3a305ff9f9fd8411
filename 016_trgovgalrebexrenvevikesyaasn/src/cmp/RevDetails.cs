/*
 * Holds a SEQUENCE of a required certificate template and optional CRL entry extensions, and
 * converts it to and from BER. Decode reads the template and then takes a following SEQUENCE as
 * the extensions. Encode writes them in reverse and adds the SEQUENCE header only for explicit
 * tagging.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.crmf;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// RevDetails of RFC 4210: the template of the certificate to revoke and optional CRL entry extensions.
	/// </summary>
	public class RevDetails : Asn1Type
	{
		public CertTemplate certDetails;
		public Extensions crlEntryDetails;  // optional

		static RevDetails()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public RevDetails()
		{
			Init();
		}

		public RevDetails(CertTemplate certDetails_, Extensions crlEntryDetails_)
		{
			certDetails = certDetails_;
			crlEntryDetails = crlEntryDetails_;
		}

		/// <summary>
		/// Leaves crlEntryDetails null, so Encode omits it.
		/// </summary>
		public RevDetails(CertTemplate certDetails_)
		{
			certDetails = certDetails_;
		}

		public void Init()
		{
			certDetails = null;
			crlEntryDetails = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Both fields carry the universal SEQUENCE tag, so the first one found is always
			// certDetails, and a missing first one throws.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				certDetails = new CertTemplate();
				certDetails.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// A second SEQUENCE within the enclosing length becomes crlEntryDetails; without one,
			// the field stays null.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				crlEntryDetails = new Extensions();
				crlEntryDetails.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (crlEntryDetails != null)
			{
				len = crlEntryDetails.Encode(buffer, true);
				totalSize += len;
			}

			// certDetails is required and is used unchecked, so it must be set before encoding. It
			// is written after the extensions so that it comes first in the output.
			len = certDetails.Encode(buffer, true);
			totalSize += len;

			// With true, the SEQUENCE tag and length go in front and are counted; with false, only
			// the contents length is returned.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			RevDetails other = obj as RevDetails;
			if (other == null)
				return false;
			if (certDetails == null ? other.certDetails != null : !certDetails.Equals(other.certDetails))
				return false;
			if (crlEntryDetails == null ? other.crlEntryDetails != null : !crlEntryDetails.Equals(other.crlEntryDetails))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// With only certDetails set and its hash h, the result is 31 + h; a present
			// crlEntryDetails with hash e then gives 31 * (31 + h) + e.
			int result = 1;
			if (certDetails != null)
				result = 31 * result + certDetails.GetHashCode();
			if (crlEntryDetails != null)
				result = 31 * result + crlEntryDetails.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (certDetails != null)
				certDetails.Print(_out, nameof(certDetails), _level + 1);
			if (crlEntryDetails != null)
				crlEntryDetails.Print(_out, nameof(crlEntryDetails), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
