/*
 * Represents the unsigned body of a certificate request with four required parts: a version
 * integer, the subject name, the subject public key info, and an attribute set under implicit
 * context tag [0]. Decode reads them in order, peeking at the subject's tag because Name decodes
 * its own header. It also checks that the [0] body consumed exactly its stated length. Encode
 * writes the attributes first into the backward-filling buffer, adding the [0] header itself, and
 * writes the SEQUENCE header last when explicitTagging is set.
 */
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs10
{
	/// <summary>
	/// CertificationRequestInfo of RFC 2986.
	/// </summary>
	public class CertificationRequestInfo : Asn1Type
	{
		public Asn1Integer version;
		public Name subject;
		public SubjectPublicKeyInfo subjectPKInfo;
		/// <summary>
		/// Decode and Encode both require this field. An empty Attributes value is still written,
		/// with its [0] header.
		/// </summary>
		public Attributes attributes;

		static CertificationRequestInfo()
		{
			SetKey2(_pkcs10Values._rtkey);
		}

		public CertificationRequestInfo()
		{
			Init();
		}

		public CertificationRequestInfo(Asn1Integer version_, Name subject_, SubjectPublicKeyInfo subjectPKInfo_, Attributes attributes_)
		{
			version = version_;
			subject = subject_;
			subjectPKInfo = subjectPKInfo_;
			attributes = attributes_;
		}

		public void Init()
		{
			version = null;
			subject = null;
			subjectPKInfo = null;
			attributes = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
			IntHolder lenHolder = new IntHolder();

			// Universal tag 2 (INTEGER) must come first as the version, or decoding throws.
			if (context.MatchElemTag(0, 0, 2, lenHolder, false))
			{
				version = new Asn1Integer();
				version.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// subject is untagged, so its tag is peeked and it reads the tag itself.
			Asn1Tag tag_subject = context.Expired() ? null : buffer.PeekTag();
			// When the context has no bytes left, the tag is null and the subject counts as
			// missing. Only a constructed universal 16 is accepted. A length of 0 is passed
			// because, with explicit tagging, Name takes its length from its own header.
			if (tag_subject != null && (tag_subject.Equals(0, 32, 16)))
			{
				subject = new Name();
				subject.Decode(buffer, true, 0);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(0, 32, 16, lenHolder, false))
			{
				subjectPKInfo = new SubjectPublicKeyInfo();
				subjectPKInfo.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// This [0] is implicit: it replaces the SET tag of Attributes, so the set decodes with
			// explicit tagging off and takes its length from lenHolder.
			if (context.MatchElemTag(0x80, 0x20, 0, lenHolder, true))
			{
				// Records the byte count before decoding so the bytes actually consumed can be
				// compared with the declared length.
				int startBC = buffer.ByteCount;
				attributes = new Attributes();
				attributes.Decode(buffer, false, lenHolder.mValue);
				// For example, a declared length of 40 with 38 bytes consumed throws. The check is
				// skipped when the length is -9999.
				if (buffer.ByteCount - startBC != lenHolder.mValue && lenHolder.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);

		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalSize = 0;
			int len;

			// The buffer fills from the end, so the components are written last to first.
			len = attributes.Encode(buffer, false);
			// The header is written after the content so it can carry the content length. For an
			// empty set, len is 0 and the header adds 2 bytes.
			len += buffer.EncodeTagAndLength(0x80, 0x20, 0, len);
			totalSize += len;

			len = subjectPKInfo.Encode(buffer, true);
			totalSize += len;

			// subject is encoded with its own tag, matching how it was decoded.
			len = subject.Encode(buffer, true);
			totalSize += len;

			len = version.Encode(buffer, true);
			totalSize += len;

			if (explicitTagging)
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);

			return totalSize;
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;
			CertificationRequestInfo other = obj as CertificationRequestInfo;
			if (other == null)
				return false;
			if (version == null ? other.version != null : !version.Equals(other.version))
				return false;
			if (subject == null ? other.subject != null : !subject.Equals(other.subject))
				return false;
			if (subjectPKInfo == null ? other.subjectPKInfo != null : !subjectPKInfo.Equals(other.subjectPKInfo))
				return false;
			if (attributes == null ? other.attributes != null : !attributes.Equals(other.attributes))
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			int result = 1;
			if (version != null)
				result = 31 * result + version.GetHashCode();
			if (subject != null)
				result = 31 * result + subject.GetHashCode();
			if (subjectPKInfo != null)
				result = 31 * result + subjectPKInfo.GetHashCode();
			if (attributes != null)
				result = 31 * result + attributes.GetHashCode();
			return result;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, nameof(version), _level + 1);
			if (subject != null)
				subject.Print(_out, nameof(subject), _level + 1);
			if (subjectPKInfo != null)
				subjectPKInfo.Print(_out, nameof(subjectPKInfo), _level + 1);
			if (attributes != null)
				attributes.Print(_out, nameof(attributes), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
