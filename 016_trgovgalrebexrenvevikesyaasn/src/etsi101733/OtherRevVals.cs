/*
 * Holds an object identifier that names a kind of revocation value, together with that value left
 * undecoded as an open type, and converts both to and from BER as a SEQUENCE. Decode reads the
 * identifier, then keeps the next element whole, whatever its tag. Encode writes the stored
 * element back and then puts the identifier in front of it. Nothing in this type uses the
 * identifier to interpret the value.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.cms;

namespace tr.gov.galrebex.renvevik.esya.asn.etsi101733
{
	/// <summary>
	/// OtherRevVals of ETSI TS 101 733.
	/// </summary>
	public class OtherRevVals : Asn1Type
	{
		/// <summary>
		/// Both fields are required: Decode fails if either one is missing, and Encode calls each
		/// without a null check.
		/// </summary>
		public Asn1ObjectIdentifier otherRevValType;
		public Asn1OpenType otherRevVals;

		static OtherRevVals()
		{
			SetKey2(_etsi101733Values._rtkey);
		}

		public OtherRevVals()
		{
			Init();
		}

		public OtherRevVals(Asn1ObjectIdentifier otherRevValType_, Asn1OpenType otherRevVals_)
		{
			otherRevValType = otherRevValType_;
			otherRevVals = otherRevVals_;
		}

		public void Init()
		{
			otherRevValType = null;
			otherRevVals = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The first element must carry the universal OBJECT IDENTIFIER tag; anything else
			// fails as a missing required field.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				otherRevValType = new Asn1ObjectIdentifier();
				otherRevValType.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				otherRevVals = new Asn1OpenType();
				otherRevVals.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = otherRevVals.Encode(buffer, true);
			totalSize += len;

			len = otherRevValType.Encode(buffer, true);
			totalSize += len;

			// The SEQUENCE tag and length are added only for explicit tagging, and the return
			// value then counts them too.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherRevVals other = obj as OtherRevVals;
			if (other == null)
				return false;
			if (otherRevValType == null ? other.otherRevValType != null : !otherRevValType.Equals(other.otherRevValType))
				return false;
			if (otherRevVals == null ? other.otherRevVals != null : !otherRevVals.Equals(other.otherRevVals))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// With field hashes of 2 and 3, the result is 31*(31*1+2)+3 = 1026.
			int result = 1;
			if (otherRevValType != null)
				result = 31 * result + otherRevValType.GetHashCode();
			if (otherRevVals != null)
				result = 31 * result + otherRevVals.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (otherRevValType != null)
				otherRevValType.Print(_out, nameof(otherRevValType), _level + 1);
			if (otherRevVals != null)
				otherRevVals.Print(_out, nameof(otherRevVals), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
