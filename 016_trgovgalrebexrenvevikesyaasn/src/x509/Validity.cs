/*
 * Holds a certificate's validity period as two Time values and converts it to and from BER/DER.
 * Decode reads a SEQUENCE whose two components must each start with a UTCTime or GeneralizedTime
 * tag, in order. Encode writes them back last to first and adds the SEQUENCE header only when
 * explicit tagging is asked for. Equals and GetHashCode compare both fields, treating null as a
 * value.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Validity of RFC 5280: the two Time values bounding the certificate's validity period.
	/// </summary>
	public class Validity : Asn1Type
	{
		public Time notBefore;
		public Time notAfter;

		static Validity()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public Validity()
		{
			Init();
		}

		public Validity(Time notBefore_, Time notAfter_)
		{
			notBefore = notBefore_;
			notAfter = notAfter_;
		}

		public void Init()
		{
			notBefore = null;
			notAfter = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clearing both fields first keeps values from an earlier decode out of this one.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// notBefore is untagged, so its tag is peeked and it reads the tag itself.
			Asn1Tag tag_notBefore = context.Expired() ? null : buffer.PeekTag();
			// Universal tag 23 is UTCTime and 24 is GeneralizedTime, the two choices of Time. Any
			// other tag, or a SEQUENCE with no content left, means the required field is missing.
			if (tag_notBefore != null && (tag_notBefore.Equals(0, 0, 23) || tag_notBefore.Equals(0, 0, 24)))
			{
				notBefore = new Time();
				notBefore.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// notAfter is untagged, so its tag is peeked and it reads the tag itself.
			Asn1Tag tag_notAfter = context.Expired() ? null : buffer.PeekTag();
			if (tag_notAfter != null && (tag_notAfter.Equals(0, 0, 23) || tag_notAfter.Equals(0, 0, 24)))
			{
				notAfter = new Time();
				notAfter.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// Both fields must be set before encoding, since they are used without a null check.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = notAfter.Encode(buffer, true);
			totalSize += len;

			len = notBefore.Encode(buffer, true);
			totalSize += len;

			// With explicitTagging false the caller writes the tag, and the returned size covers
			// only the two components.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			Validity other = obj as Validity;
			if (other == null)
				return false;
			if (notBefore == null ? other.notBefore != null : !notBefore.Equals(other.notBefore))
				return false;
			if (notAfter == null ? other.notAfter != null : !notAfter.Equals(other.notAfter))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// A null field is skipped, so with only notAfter set the result is 31 +
			// notAfter.GetHashCode().
			if (notBefore != null)
				result = 31 * result + notBefore.GetHashCode();
			if (notAfter != null)
				result = 31 * result + notAfter.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (notBefore != null)
				notBefore.Print(_out, nameof(notBefore), _level + 1);
			if (notAfter != null)
				notAfter.Print(_out, nameof(notAfter), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
