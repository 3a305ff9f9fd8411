/*
 * Holds a key-attribute identifier and an optional attribute value, kept as an unparsed open type,
 * and converts them to and from a BER SEQUENCE. Unlike the other identifier-plus-open-type holders
 * here, the value may be absent. Decode leaves it null when the identifier is the last element,
 * and Encode omits it when it is null. The one-argument constructor builds that identifier-only
 * form.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherKeyAttribute of RFC 5652.
	/// </summary>
	public class OtherKeyAttribute : Asn1Type
	{
		public Asn1ObjectIdentifier keyAttrId;
		public Asn1OpenType keyAttr;  // optional

		static OtherKeyAttribute()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherKeyAttribute()
		{
			Init();
		}

		public OtherKeyAttribute(Asn1ObjectIdentifier keyAttrId_, Asn1OpenType keyAttr_)
		{
			keyAttrId = keyAttrId_;
			keyAttr = keyAttr_;
		}

		public OtherKeyAttribute(Asn1ObjectIdentifier keyAttrId_)
		{
			keyAttrId = keyAttrId_;
		}

		public void Init()
		{
			keyAttrId = null;
			keyAttr = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// implicitLength is used only when explicitTagging is off, in which case the caller
			// has already read the SEQUENCE tag.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The identifier is required. Decoding throws if the first element is not a universal
			// OBJECT IDENTIFIER.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				keyAttrId = new Asn1ObjectIdentifier();
				keyAttrId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				// Reached only when bytes remain in the SEQUENCE. If nothing is left, keyAttr
				// stays null from Init and no error is raised, because the field is optional.
				keyAttr = new Asn1OpenType();
				keyAttr.Decode(buffer, true, 0);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (keyAttr != null)
			{
				len = keyAttr.Encode(buffer, true);
				totalSize += len;
			}

			// keyAttrId is not null-checked and must be set. With keyAttr null, the encoding is
			// the identifier alone, optionally wrapped in the SEQUENCE header.
			len = keyAttrId.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherKeyAttribute other = obj as OtherKeyAttribute;
			if (other == null)
				return false;
			if (keyAttrId == null ? other.keyAttrId != null : !keyAttrId.Equals(other.keyAttrId))
				return false;
			if (keyAttr == null ? other.keyAttr != null : !keyAttr.Equals(other.keyAttr))
				return false;
			return true;
		}

		/// <summary>
		/// Example: an identifier hashing to h with no keyAttr gives 31 + h. A null keyAttr adds
		/// nothing.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (keyAttrId != null)
				result = 31 * result + keyAttrId.GetHashCode();
			if (keyAttr != null)
				result = 31 * result + keyAttr.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (keyAttrId != null)
				keyAttrId.Print(_out, nameof(keyAttrId), _level + 1);
			if (keyAttr != null)
				keyAttr.Print(_out, nameof(keyAttr), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
