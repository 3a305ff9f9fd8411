/*
 * Holds an object identifier naming a kind of revocation reference together with the references
 * themselves, kept as an unparsed open type, and converts the pair to and from a BER SEQUENCE.
 * Decode resets both fields and requires the identifier first. It then requires at least one more
 * element, which it keeps whole as the open type. Encode writes the fields in reverse into a
 * buffer that fills from the end and adds the outer header only on request. Equals and GetHashCode
 * compare field by field, and Print writes the set fields as a nested block.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherRevRefs of RFC 5126.
	/// </summary>
	public class OtherRevRefs : Asn1Type
	{
		public Asn1ObjectIdentifier otherRevRefType;
		public Asn1OpenType otherRevRefs;

		static OtherRevRefs()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherRevRefs()
		{
			Init();
		}

		public OtherRevRefs(Asn1ObjectIdentifier otherRevRefType_, Asn1OpenType otherRevRefs_)
		{
			otherRevRefType = otherRevRefType_;
			otherRevRefs = otherRevRefs_;
		}

		public void Init()
		{
			otherRevRefType = null;
			otherRevRefs = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// When explicitTagging is off, the SEQUENCE tag has already been consumed and
			// implicitLength gives the content length.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The identifier must be a universal OBJECT IDENTIFIER (tag 6), or a missing-required
			// error is thrown.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				otherRevRefType = new Asn1ObjectIdentifier();
				otherRevRefType.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				otherRevRefs = new Asn1OpenType();
				// The element's own header supplies its length because explicit tagging is set, so
				// the 0 passed here is not used as a length.
				otherRevRefs.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// Both fields must be non-null before encoding. The returned size includes the SEQUENCE
		/// header only when explicitTagging is true.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = otherRevRefs.Encode(buffer, true);
			totalSize += len;

			len = otherRevRefType.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherRevRefs other = obj as OtherRevRefs;
			if (other == null)
				return false;
			if (otherRevRefType == null ? other.otherRevRefType != null : !otherRevRefType.Equals(other.otherRevRefType))
				return false;
			if (otherRevRefs == null ? other.otherRevRefs != null : !otherRevRefs.Equals(other.otherRevRefs))
				return false;
			return true;
		}

		/// <summary>
		/// Example: a set identifier hashing to h and a null otherRevRefs gives 31 + h.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (otherRevRefType != null)
				result = 31 * result + otherRevRefType.GetHashCode();
			if (otherRevRefs != null)
				result = 31 * result + otherRevRefs.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (otherRevRefType != null)
				otherRevRefType.Print(_out, nameof(otherRevRefType), _level + 1);
			if (otherRevRefs != null)
				otherRevRefs.Print(_out, nameof(otherRevRefs), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
