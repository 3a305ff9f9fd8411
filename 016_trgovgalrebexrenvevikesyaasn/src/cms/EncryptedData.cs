/*
 * Models a SEQUENCE of a version integer, a nested EncryptedContentInfo and an optional attribute
 * set under implicit context tag [1], and converts it to and from BER. Decode clears the fields
 * and reads them in that order, handing the nested sequence to EncryptedContentInfo.Decode. Encode
 * writes the fields last to first, calling EncryptedContentInfo.Encode in the middle, and then
 * prefixes the SEQUENCE header. The constructors that take a long wrap it in a new CMSVersion.
 */
using BribeFen.Properties;

using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class EncryptedData : Asn1Type
	{
		public CMSVersion version;
		public EncryptedContentInfo encryptedContentInfo;
		public UnprotectedAttributes unprotectedAttrs;

		static EncryptedData()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public EncryptedData(): base()
		{
			Init();
		}

		public EncryptedData(
			CMSVersion version_,
			EncryptedContentInfo encryptedContentInfo_,
			UnprotectedAttributes unprotectedAttrs_): base()
		{
			version = version_;
			encryptedContentInfo = encryptedContentInfo_;
			unprotectedAttrs = unprotectedAttrs_;
		}

		public EncryptedData(
			CMSVersion version_,
			EncryptedContentInfo encryptedContentInfo_): base()
		{
			version = version_;
			encryptedContentInfo = encryptedContentInfo_;
		}

		public EncryptedData(
			long version_,
			EncryptedContentInfo encryptedContentInfo_,
			UnprotectedAttributes unprotectedAttrs_): base()
		{
			version = new CMSVersion(version_);
			encryptedContentInfo = encryptedContentInfo_;
			unprotectedAttrs = unprotectedAttrs_;
		}

		public EncryptedData(
			long version_,
			EncryptedContentInfo encryptedContentInfo_): base()
		{
			version = new CMSVersion(version_);
			encryptedContentInfo = encryptedContentInfo_;
		}

		public void  Init()
		{
			version = null;
			encryptedContentInfo = null;
			unprotectedAttrs = null;
		}

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = (explicitTagging) ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

            Asn1BerDecodeContext context_ = new Asn1BerDecodeContext(buffer, len);

            IntHolder introfbyte = new IntHolder();

			// Universal primitive tag 2 is INTEGER, and tag 16 in the next step is SEQUENCE. Both
			// fields are required, so a missing one throws.
			if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 2, introfbyte, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, introfbyte.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.CONSTRUCTED, 16, introfbyte, false))
			{
				encryptedContentInfo = new EncryptedContentInfo();
				encryptedContentInfo.Decode(buffer, true, introfbyte.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context_.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 1, introfbyte, true))
			{
				int msgLen = buffer.ByteCount;
				
				unprotectedAttrs = new UnprotectedAttributes();
				// [1] is implicit, so the attributes decode with explicitTagging false and use the
				// wrapper's length. The byte-count check then requires exactly that many bytes
				// unless the length is indefinite. In the indefinite case, the end-of-contents
				// marker is consumed next.
				unprotectedAttrs.Decode(buffer, false, introfbyte.mValue);
				
				if (buffer.ByteCount - msgLen != introfbyte.mValue && introfbyte.mValue != Asn1Type.UNSPECIFIED_LENGTH)
					throw new Asn1InvalidLengthException();
				
				if (introfbyte.mValue == Asn1Type.UNSPECIFIED_LENGTH)
					MatchTag(buffer, Asn1Tag.EOC);
			}
			if (explicitTagging && (len == Asn1Type.UNSPECIFIED_LENGTH))
				MatchTag(buffer, Asn1Tag.EOC);
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalCount = 0;
			int encodeLength;
			
			if (unprotectedAttrs != null)
			{
				// The attributes are written without their own tag, and the [1] constructed header
				// replaces it. This mirrors the explicitTagging false used in Decode.
				encodeLength = unprotectedAttrs.Encode(buffer, false);
				encodeLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 1, encodeLength);
				totalCount += encodeLength;
			}
			
			encodeLength = encryptedContentInfo.Encode(buffer, true);
			totalCount += encodeLength;
			
			// version and encryptedContentInfo are used without null checks, so both must be set
			// before Encode. version is written last so that it appears first in the encoding.
			encodeLength = version.Encode(buffer, true);
			totalCount += encodeLength;
			
			if (explicitTagging)
			{
				totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
			}
			
			return totalCount;
		}
		
		public  override void Print(TextWriter _out, string _varName, int _level)
		{
            Indent(_out, _level);
            _out.WriteLine(_varName + Resources._Write_1);
            // Null fields are skipped, so a partly filled instance still prints. Each child is
            // indented one level deeper than the header.
            if (version != null)
			{
                version.Print(_out, Resources._version, _level + 1);
			}
			if (encryptedContentInfo != null)
			{
                encryptedContentInfo.Print(_out, Resources._encryptedContentInfo, _level + 1);
			}
			if (unprotectedAttrs != null)
			{
                unprotectedAttrs.Print(_out, Resources._unprotectedAttrs, _level + 1);
			}
            Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
