/*
 * Decodes and encodes a SEQUENCE of an object identifier followed by one qualifier of any type,
 * which is carried as an open type and not interpreted here. Decode requires both parts in that
 * order, and Encode writes them in reverse because the buffer fills from the end.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// PolicyQualifierInfo of RFC 5280; the qualifier, defined by policyQualifierId, is kept as an open type.
	/// </summary>
	public class PolicyQualifierInfo : Asn1Type
	{
		public Asn1ObjectIdentifier policyQualifierId;
		public Asn1OpenType qualifier;

		static PolicyQualifierInfo()
		{
			SetKey2(_ImplicitValues._rtkey);
		}

		public PolicyQualifierInfo()
		{
			Init();
		}

		public PolicyQualifierInfo(Asn1ObjectIdentifier policyQualifierId_, Asn1OpenType qualifier_)
		{
			policyQualifierId = policyQualifierId_;
			qualifier = qualifier_;
		}

		public void Init()
		{
			policyQualifierId = null;
			qualifier = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Explicit tagging reads the SEQUENCE tag here; otherwise the caller passes the length
			// it has already read.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Matches universal primitive tag 6, OBJECT IDENTIFIER, as the first element; if it is
			// absent, Asn1MissingRequiredException is thrown.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				policyQualifierId = new Asn1ObjectIdentifier();
				policyQualifierId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				qualifier = new Asn1OpenType();
				// The open type takes the next complete element, tag included, so a qualifier of
				// any shape is accepted without knowing its syntax.
				qualifier.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Encode expects both fields to be set; with explicit tagging, the SEQUENCE header
			// wraps their summed length.
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = qualifier.Encode(buffer, true);
			totalSize += len;

			len = policyQualifierId.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			// Two null fields match; otherwise each pair is compared through its own Equals.
			if (this == obj)
				return true;
			PolicyQualifierInfo other = obj as PolicyQualifierInfo;
			if (other == null)
				return false;
			if (policyQualifierId == null ? other.policyQualifierId != null : !policyQualifierId.Equals(other.policyQualifierId))
				return false;
			if (qualifier == null ? other.qualifier != null : !qualifier.Equals(other.qualifier))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Example: with an identifier hash a and a qualifier hash b, the result is 31 * (31 +
			// a) + b.
			int result = 1;
			if (policyQualifierId != null)
				result = 31 * result + policyQualifierId.GetHashCode();
			if (qualifier != null)
				result = 31 * result + qualifier.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (policyQualifierId != null)
				policyQualifierId.Print(_out, nameof(policyQualifierId), _level + 1);
			if (qualifier != null)
				qualifier.Print(_out, nameof(qualifier), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
