/*
 * Holds an object identifier naming a certificate format together with the certificate itself,
 * kept as an unparsed open type, and converts the pair to and from a BER SEQUENCE. Decode clears
 * both fields first. It then requires the identifier and takes whatever single element follows as
 * the open type. Encode writes the two in reverse order into a buffer that fills from the end, and
 * adds the SEQUENCE header only when explicitTagging is set. Equals and GetHashCode treat a null
 * field as an ordinary value, and Print writes both fields as an indented block.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	/// OtherCertificateFormat of RFC 5652.
	/// </summary>
	public class OtherCertificateFormat : Asn1Type
	{
		public Asn1ObjectIdentifier otherCertFormat;
		public Asn1OpenType otherCert;

		static OtherCertificateFormat()
		{
			SetKey2(_cmsValues._rtkey);
		}

		public OtherCertificateFormat()
		{
			Init();
		}

		public OtherCertificateFormat(Asn1ObjectIdentifier otherCertFormat_, Asn1OpenType otherCert_)
		{
			otherCertFormat = otherCertFormat_;
			otherCert = otherCert_;
		}

		public void Init()
		{
			otherCertFormat = null;
			otherCert = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging set, the SEQUENCE tag and its length are read here. Otherwise
			// the caller has already consumed the tag and passes the content length in
			// implicitLength.
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal tag 6 is OBJECT IDENTIFIER. If the first element carries any other tag,
			// decoding fails with a missing-required error.
			if (context.MatchElemTag(0, 0, 6, lenHolder, false))
			{
				otherCertFormat = new Asn1ObjectIdentifier();
				otherCertFormat.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Whatever element follows is kept whole as an open type.
			if (!context.Expired())
			{
				otherCert = new Asn1OpenType();
				otherCert.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		/// <summary>
		/// Neither field is null-checked, so both must be set before Encode. The returned count
		/// covers only the bytes written by this call, including the SEQUENCE header when
		/// explicitTagging is set.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = otherCert.Encode(buffer, true);
			totalSize += len;

			len = otherCertFormat.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			OtherCertificateFormat other = obj as OtherCertificateFormat;
			if (other == null)
				return false;
			if (otherCertFormat == null ? other.otherCertFormat != null : !otherCertFormat.Equals(other.otherCertFormat))
				return false;
			if (otherCert == null ? other.otherCert != null : !otherCert.Equals(other.otherCert))
				return false;
			return true;
		}

		/// <summary>
		/// Example: with both fields null the result is 1, and with only otherCertFormat set,
		/// hashing to h, it is 31 + h.
		/// </summary>
		public override int GetHashCode()
		{
			int result = 1;
			if (otherCertFormat != null)
				result = 31 * result + otherCertFormat.GetHashCode();
			if (otherCert != null)
				result = 31 * result + otherCert.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (otherCertFormat != null)
				otherCertFormat.Print(_out, nameof(otherCertFormat), _level + 1);
			if (otherCert != null)
				otherCert.Print(_out, nameof(otherCert), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
