/*
 * Holds an object identifier naming a revocation-information format together with the information
 * itself, kept as an unparsed open type, and converts the pair to and from a BER SEQUENCE. Decode
 * resets both fields, reads the identifier, and then takes the next element whole as the open
 * type. It throws if either one is absent. Encode writes the information and then the identifier
 * into a buffer that fills from the end, and wraps them in a SEQUENCE header only when
 * explicitTagging is set. Equals, GetHashCode and Print handle null fields without throwing.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherRevocationInfoFormat of RFC 5652.
	/// </summary>
	public class OtherRevocationInfoFormat : Asn1Type
	{
		public Asn1ObjectIdentifier otherRevInfoFormat;
		public Asn1OpenType otherRevInfo;

		static OtherRevocationInfoFormat()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherRevocationInfoFormat()
		{
			Init();
		}

		public OtherRevocationInfoFormat(Asn1ObjectIdentifier otherRevInfoFormat_, Asn1OpenType otherRevInfo_)
		{
			otherRevInfoFormat = otherRevInfoFormat_;
			otherRevInfo = otherRevInfo_;
		}

		public void Init()
		{
			otherRevInfoFormat = null;
			otherRevInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging the SEQUENCE header is matched here. Without it, implicitLength
			// must already hold the content length.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The first element must be a universal OBJECT IDENTIFIER (tag 6). Any other tag
			// throws a missing-required error.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				otherRevInfoFormat = new Asn1ObjectIdentifier();
				otherRevInfoFormat.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				otherRevInfo = new Asn1OpenType();
				// Explicit tagging is on, so the element's own header supplies its length and the
				// 0 is not consulted as one.
				otherRevInfo.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// Neither field is null-checked, so both must be set. The return value counts the bytes
		/// this call added, including the optional SEQUENCE header.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = otherRevInfo.Encode(buffer, true);
			totalSize += len;

			len = otherRevInfoFormat.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherRevocationInfoFormat other = obj as OtherRevocationInfoFormat;
			if (other == null)
				return false;
			if (otherRevInfoFormat == null ? other.otherRevInfoFormat != null : !otherRevInfoFormat.Equals(other.otherRevInfoFormat))
				return false;
			if (otherRevInfo == null ? other.otherRevInfo != null : !otherRevInfo.Equals(other.otherRevInfo))
				return false;
			return true;
		}

		/// <summary>
		/// Example: both fields null gives 1, and only otherRevInfo set, hashing to h, gives 31 +
		/// h.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (otherRevInfoFormat != null)
				result = 31 * result + otherRevInfoFormat.GetHashCode();
			if (otherRevInfo != null)
				result = 31 * result + otherRevInfo.GetHashCode();
			return result;
		}

		/// <summary>
		/// A null field is left out of the printed block instead of being shown as empty.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (otherRevInfoFormat != null)
				otherRevInfoFormat.Print(_out, nameof(otherRevInfoFormat), _level + 1);
			if (otherRevInfo != null)
				otherRevInfo.Print(_out, nameof(otherRevInfo), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
