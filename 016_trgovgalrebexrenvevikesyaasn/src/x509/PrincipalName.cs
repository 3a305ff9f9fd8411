/*
 * Decodes and encodes a SEQUENCE of two required parts, each wrapped in an explicit constructed
 * context tag: an INTEGER name type under [0] and a sequence of Kerberos strings under [1]. Decode
 * requires them in that order, and Encode writes [1] before [0] because the buffer fills from the
 * end.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// PrincipalName of RFC 4120 (explicit tags): a name type and the sequence of name components.
	/// </summary>
	public class PrincipalName : Asn1Type
	{
		public Asn1Integer name_type;
		public _SeqOfKerberosString name_string;

		static PrincipalName()
		{
			SetKey2(_KerberosValues._rtkey);
		}

		public PrincipalName()
		{
			Init();
		}

		public PrincipalName(Asn1Integer name_type_, _SeqOfKerberosString name_string_)
		{
			name_type = name_type_;
			name_string = name_string_;
		}

		public void Init()
		{
			name_type = null;
			name_string = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// [0] must come first; the inner INTEGER keeps its own tag, and a missing [0] throws
			// before [1] is checked.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				name_type = new Asn1Integer();
				name_type.Decode(buffer, true, lenHolder.mValue);
				// When lenHolder holds -9999, an EOC tag is matched after the value to end the
				// wrapper.
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// [1] is required as well; its absence throws even after a valid name type.
			if (context.MatchElemTag(0x80, 0x20, 1, lenHolder, true))
			{
				name_string = new _SeqOfKerberosString();
				name_string.Decode(buffer, true, lenHolder.mValue);
				if (lenHolder.mValue == -9999)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Both fields must be set before Encode, which uses them without null checks.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = name_string.Encode(buffer, true);
			len += buffer.EncodeTagAndLength(0x80, 0x20, 1, len);
			totalSize += len;

			len = name_type.Encode(buffer, true);
			len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
			totalSize += len;

			// The SEQUENCE header is added only with explicit tagging, around both wrapped parts.
			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			PrincipalName other = obj as PrincipalName;
			if (other == null)
				return false;
			if (name_type == null ? other.name_type != null : !name_type.Equals(other.name_type))
				return false;
			if (name_string == null ? other.name_string != null : !name_string.Equals(other.name_string))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Example: with a name type hash a and a name string hash b, the result is 31 * (31 +
			// a) + b.
			int result = 1;
			if (name_type != null)
				result = 31 * result + name_type.GetHashCode();
			if (name_string != null)
				result = 31 * result + name_string.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (name_type != null)
				name_type.Print(_out, nameof(name_type), _level + 1);
			if (name_string != null)
				name_string.Print(_out, nameof(name_string), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
