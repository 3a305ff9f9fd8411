/*
 * Represents an RFC 5280 ORAddress as a SEQUENCE. It holds required built-in standard attributes,
 * optional domain-defined attributes, and an optional extension-attribute SET that is kept
 * undecoded. Decode matches the parts in that order; only the first is mandatory, and an absent
 * optional part stays null. Encode writes the parts present, last to first, into a buffer that
 * fills from its end. Equals, GetHashCode and Print treat null parts as absent.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// ORAddress of RFC 5280: the built-in standard attributes, optional domain-defined attributes, and
	/// the optional SET OF ExtensionAttribute, kept whole as an open type.
	/// </summary>
	public class ORAddress : Asn1Type
	{
		public BuiltInStandardAttributes built_in_standard_attributes;
		public BuiltInDomainDefinedAttributes built_in_domain_defined_attributes;  // optional
		/// <summary>
		/// Held as an open type, so its contents are never decoded into typed fields here.
		/// </summary>
		public Asn1OpenType extension_attributes;  // optional

		static ORAddress()
		{
			SetKey2(_ExplicitValues._rtkey);
		}

		public ORAddress()
		{
			Init();
		}

		public ORAddress(BuiltInStandardAttributes built_in_standard_attributes_, BuiltInDomainDefinedAttributes built_in_domain_defined_attributes_, Asn1OpenType extension_attributes_)
		{
			built_in_standard_attributes = built_in_standard_attributes_;
			built_in_domain_defined_attributes = built_in_domain_defined_attributes_;
			extension_attributes = extension_attributes_;
		}

		/// <summary>
		/// Sets only the required part, so both optional fields stay null and are left out of the
		/// encoding.
		/// </summary>
		public ORAddress(BuiltInStandardAttributes built_in_standard_attributes_)
		{
			built_in_standard_attributes = built_in_standard_attributes_;
		}

		public void Init()
		{
			built_in_standard_attributes = null;
			built_in_domain_defined_attributes = null;
			extension_attributes = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// The required standard attributes come first, as an untagged SEQUENCE. If they are
			// missing, decoding throws.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				built_in_standard_attributes = new BuiltInStandardAttributes();
				built_in_standard_attributes.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The domain-defined attributes share the SEQUENCE tag, so any second SEQUENCE in the
			// content is taken as them. If there is none, the field stays null without an error.
			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				built_in_domain_defined_attributes = new BuiltInDomainDefinedAttributes();
				built_in_domain_defined_attributes.Decode(buffer, true, lenHolder.mValue);
			}

			// A SET (universal 17, constructed) that comes after them is captured whole into the
			// open type.
			if (context.MatchElemTag(0, 32, 17, lenHolder, false))
			{
				extension_attributes = new Asn1OpenType();
				extension_attributes.Decode(buffer, true, lenHolder.mValue);
			}

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// built_in_standard_attributes must be non-null. The two optional parts are written
			// only when set.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			if (extension_attributes != null)
			{
				// No SET tag is added here, so whatever the open type writes forms the whole
				// component.
				len = extension_attributes.Encode(buffer, true);
				totalSize += len;
			}

			if (built_in_domain_defined_attributes != null)
			{
				len = built_in_domain_defined_attributes.Encode(buffer, true);
				totalSize += len;
			}

			len = built_in_standard_attributes.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			ORAddress other = obj as ORAddress;
			if (other == null)
				return false;
			// Parts are compared in pairs, and two nulls count as equal.
			if (built_in_standard_attributes == null ? other.built_in_standard_attributes != null : !built_in_standard_attributes.Equals(other.built_in_standard_attributes))
				return false;
			if (built_in_domain_defined_attributes == null ? other.built_in_domain_defined_attributes != null : !built_in_domain_defined_attributes.Equals(other.built_in_domain_defined_attributes))
				return false;
			if (extension_attributes == null ? other.extension_attributes != null : !extension_attributes.Equals(other.extension_attributes))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			// Null parts are skipped. With hashes 2, absent and 5, the result is 31*(31+2)+5 =
			// 1028.
			if (built_in_standard_attributes != null)
				result = 31 * result + built_in_standard_attributes.GetHashCode();
			if (built_in_domain_defined_attributes != null)
				result = 31 * result + built_in_domain_defined_attributes.GetHashCode();
			if (extension_attributes != null)
				result = 31 * result + extension_attributes.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (built_in_standard_attributes != null)
				built_in_standard_attributes.Print(_out, nameof(built_in_standard_attributes), _level + 1);
			if (built_in_domain_defined_attributes != null)
				built_in_domain_defined_attributes.Print(_out, nameof(built_in_domain_defined_attributes), _level + 1);
			if (extension_attributes != null)
				extension_attributes.Print(_out, nameof(extension_attributes), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
