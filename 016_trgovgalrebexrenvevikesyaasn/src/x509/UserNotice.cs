/*
 * Reads and writes the BER form of a user notice, a SEQUENCE of an optional notice reference then
 * optional display text, and compares, hashes and prints it. Decode clears both fields and fills
 * each one only when its tag appears. Encode writes only the non-null components and adds the
 * SEQUENCE header when explicit tagging is asked for.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// UserNotice of RFC 5280: an optional notice reference and an optional DisplayText.
	/// </summary>
	public class UserNotice : Asn1Type
	{
		/// <summary>
		/// Null means absent: Encode skips it, Equals treats two nulls as equal and Print leaves it
		/// out.
		/// </summary>
		public NoticeReference noticeRef;  // optional
		public DisplayText explicitText;  // optional

		static UserNotice()
		{
			SetKey2(_ImplicitValues._rtkey);
		}

		public UserNotice()
		{
			Init();
		}

		public UserNotice(NoticeReference noticeRef_, DisplayText explicitText_)
		{
			noticeRef = noticeRef_;
			explicitText = explicitText_;
		}

		public void Init()
		{
			noticeRef = null;
			explicitText = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears values from an earlier decode, so a component missing from this input ends as
			// null rather than stale.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				noticeRef = new NoticeReference();
				noticeRef.Decode(buffer, true, lenHolder.mValue);
			}

			// explicitText is untagged, so its tag is peeked and it reads the tag itself.
			Asn1Tag tag_explicitText = context.Expired() ? null : buffer.PeekTag();
			// Only the universal tags for UTF8String 12, IA5String 22, VisibleString 26 and
			// BMPString 30, the DisplayText choices of RFC 5280, are taken; any other tag leaves
			// explicitText null.
			if (tag_explicitText != null && (tag_explicitText.Equals(0, 0, 22) || tag_explicitText.Equals(0, 0, 26) || tag_explicitText.Equals(0, 0, 30) || tag_explicitText.Equals(0, 0, 12)))
			{
				explicitText = new DisplayText();
				explicitText.Decode(buffer, true, 0);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (explicitText != null)
			{
				len = explicitText.Encode(buffer, true);
				totalSize += len;
			}

			if (noticeRef != null)
			{
				len = noticeRef.Encode(buffer, true);
				totalSize += len;
			}

			// Example: a 20-byte noticeRef and a 10-byte explicitText give 30 content bytes, and
			// the tag and one length octet make 32.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			UserNotice other = obj as UserNotice;
			if (other == null)
				return false;
			if (noticeRef == null ? other.noticeRef != null : !noticeRef.Equals(other.noticeRef))
				return false;
			if (explicitText == null ? other.explicitText != null : !explicitText.Equals(other.explicitText))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (noticeRef != null)
				result = 31 * result + noticeRef.GetHashCode();
			if (explicitText != null)
				result = 31 * result + explicitText.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (noticeRef != null)
				noticeRef.Print(_out, nameof(noticeRef), _level + 1);
			if (explicitText != null)
				explicitText.Print(_out, nameof(explicitText), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
