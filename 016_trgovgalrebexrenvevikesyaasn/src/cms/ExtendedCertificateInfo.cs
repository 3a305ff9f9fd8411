/*
 * Holds the signed body of an extended certificate (a CMS version number, a Certificate and a SET
 * of UnauthAttributes, all required) and converts it to and from BER. Decode matches the INTEGER,
 * SEQUENCE and SET tags in that order and throws Asn1MissingRequiredException at the first one
 * that is absent. Encode writes attributes, certificate, then version, since the buffer is filled
 * from the end. It adds the SEQUENCE header only for explicit tagging.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class ExtendedCertificateInfo : Asn1Type
	{
	     static ExtendedCertificateInfo()
        {
            SetKey2(_cmsValues._rtkey);
        }

		public CMSVersion version;
		public Certificate certificate;
		public UnauthAttributes attributes;

		public ExtendedCertificateInfo()
		{
			Init();
		}

		public ExtendedCertificateInfo(CMSVersion version_, Certificate certificate_, UnauthAttributes attributes_)
		{
			version = version_;
			certificate = certificate_;
			attributes = attributes_;
		}

		/// <summary>
		/// This convenience form wraps a plain number in a CMSVersion.
		/// </summary>
		public ExtendedCertificateInfo(long version_, Certificate certificate_, UnauthAttributes attributes_)
		{
			version = new CMSVersion(version_);
			certificate = certificate_;
			attributes = attributes_;
		}

		public void Init()
		{
			version = null;
			certificate = null;
			attributes = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int sequenceSetLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Fields are reset so that nothing from an earlier decode survives; on a missing
			// element, the fields decoded before it stay set.
			Init();
			Asn1BerDecodeContext container = new Asn1BerDecodeContext(buffer, sequenceSetLength);
			IntHolder containerDataLength = new IntHolder();
			if (container.MatchElemTag(0, 0, 2, containerDataLength, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (container.MatchElemTag(0, 32, 16, containerDataLength, false))
			{
				certificate = new Certificate();
				certificate.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			// Tag (0, 32, 17) is the universal constructed SET tag. The attributes must appear as
			// a SET element, and their absence throws rather than leaving the field null.
			if (container.MatchElemTag(0, 32, 17, containerDataLength, false))
			{
				attributes = new UnauthAttributes();
				attributes.Decode(buffer, true, containerDataLength.mValue);
			}
			else
			    throw new Asn1MissingRequiredException(buffer);
			if (explicitTagging && (sequenceSetLength == -9999))
			    MatchTag(buffer, Asn1Tag.EOC);
		}

		/// <summary>
		/// version, certificate and attributes must all be non-null. The total is the sum of each
		/// part's bytes, plus the header when explicitTagging is true.
		/// </summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength = 0;
			totalLength += encodedLength = attributes.Encode(buffer, true);
			totalLength += encodedLength = certificate.Encode(buffer, true);
			totalLength += encodedLength = version.Encode(buffer, true);
			if (explicitTagging)
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			return totalLength;
		}

		/// <summary>
		/// Each present field is printed one level deeper under the variable name; null fields are
		/// left out.
		/// </summary>
		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (version != null)
				version.Print(_out, "version", _level + 1);
			if (certificate != null)
				certificate.Print(_out, "certificate", _level + 1);
			if (attributes != null)
				attributes.Print(_out, "attributes", _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}

	}
}
