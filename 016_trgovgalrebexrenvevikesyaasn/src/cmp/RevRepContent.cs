/*
 * Holds a SEQUENCE of a required status list and two optional explicitly tagged lists, [0]
 * revCerts and [1] crls, and converts it to and from BER. Decode reads the status SEQUENCE, then
 * probes for the two context tags in turn. Encode writes last to first and wraps each optional
 * list in its context tag before counting it.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// RevRepContent of RFC 4210: the status of each request, and optionally the ids of the revoked
	/// certificates and the CRLs.
	/// </summary>
	public class RevRepContent : Asn1Type
	{
		public RevRepContent_status status;
		public RevRepContent_revCerts revCerts;  // optional
		public RevRepContent_crls crls;  // optional

		static RevRepContent()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public RevRepContent()
		{
			Init();
		}

		public RevRepContent(RevRepContent_status status_, RevRepContent_revCerts revCerts_, RevRepContent_crls crls_)
		{
			status = status_;
			revCerts = revCerts_;
			crls = crls_;
		}

		/// <summary>
		/// Leaves revCerts and crls null, so Encode writes only the status list.
		/// </summary>
		public RevRepContent(RevRepContent_status status_)
		{
			status = status_;
		}

		public void Init()
		{
			status = null;
			revCerts = null;
			crls = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The status list is required and must come first as a universal SEQUENCE.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				status = new RevRepContent_status();
				status.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// revCerts sits inside a constructed context-specific [0] tag, and the inner list then
			// reads its own tag within it.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				revCerts = new RevRepContent_revCerts();
				revCerts.Decode(buffer, true, lenHolder.mValue);
				// The sentinel -9999 leads to reading an end-of-contents marker, which BER places
				// after an indefinite-length value, so the next probe starts past it.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

			// [1] is probed after [0]; if it is absent, crls stays null from Init.
			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				crls = new RevRepContent_crls();
				crls.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (crls != null)
			{
				len = crls.Encode(buffer, true);
				// The header is written after the contents because the buffer grows backwards; for
				// a 30-byte list, a 2-byte header makes len 32.
				len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
				totalSize += len;
			}

			if (revCerts != null)
			{
				len = revCerts.Encode(buffer, true);
				len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
				totalSize += len;
			}

			// status is required and is used unchecked, so it must be set before encoding.
			len = status.Encode(buffer, true);
			totalSize += len;

			// With true, the outer SEQUENCE header is prepended and added to the total; with
			// false, the caller supplies it.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			RevRepContent other = obj as RevRepContent;
			if (other == null)
				return false;
			if (status == null ? other.status != null : !status.Equals(other.status))
				return false;
			if (revCerts == null ? other.revCerts != null : !revCerts.Equals(other.revCerts))
				return false;
			if (crls == null ? other.crls != null : !crls.Equals(other.crls))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (status != null)
				result = 31 * result + status.GetHashCode();
			if (revCerts != null)
				result = 31 * result + revCerts.GetHashCode();
			if (crls != null)
				result = 31 * result + crls.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (status != null)
				status.Print(_out, nameof(status), _level + 1);
			if (revCerts != null)
				revCerts.Print(_out, nameof(revCerts), _level + 1);
			if (crls != null)
				crls.Print(_out, nameof(crls), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
