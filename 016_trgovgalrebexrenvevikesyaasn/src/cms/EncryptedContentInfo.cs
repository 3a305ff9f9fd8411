/*
 * Models a SEQUENCE of a content-type identifier, a content-encryption algorithm identifier and
 * optional encrypted octets under implicit context tag [0], and converts it to and from BER.
 * Decode clears the fields with Init and fills them in that order. Encode writes them in reverse
 * into the backward-filled buffer and then prefixes the SEQUENCE header. Unlike the [0] field of
 * EncapsulatedContentInfo, the [0] tag here replaces the octet string's own tag instead of
 * wrapping it.
 */
using BribeFen.Properties;

using System.IO;

using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class EncryptedContentInfo : Asn1Type
	{
		public Asn1ObjectIdentifier contentType;
		public AlgorithmIdentifier contentEncryptionAlgorithm;
		public Asn1OctetString encryptedContent;

		static EncryptedContentInfo()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public EncryptedContentInfo(): base()
		{
			Init();
		}

		public EncryptedContentInfo(
			Asn1ObjectIdentifier contentType_,
			AlgorithmIdentifier contentEncryptionAlgorithm_,
			Asn1OctetString encryptedContent_): base()
		{
			contentType = contentType_;
			contentEncryptionAlgorithm = contentEncryptionAlgorithm_;
			encryptedContent = encryptedContent_;
		}

		public EncryptedContentInfo(
			Asn1ObjectIdentifier contentType_,
			AlgorithmIdentifier contentEncryptionAlgorithm_): base()
		{
			contentType = contentType_;
			contentEncryptionAlgorithm = contentEncryptionAlgorithm_;
		}

		public EncryptedContentInfo(
			int[] contentType_,
			AlgorithmIdentifier contentEncryptionAlgorithm_,
			byte[] encryptedContent_): base()
		{
			contentType = new Asn1ObjectIdentifier(contentType_);
			contentEncryptionAlgorithm = contentEncryptionAlgorithm_;
			encryptedContent = new Asn1OctetString(encryptedContent_);
		}

		public EncryptedContentInfo(
			int[] contentType_,
			AlgorithmIdentifier contentEncryptionAlgorithm_): base()
		{
			contentType = new Asn1ObjectIdentifier(contentType_);
			contentEncryptionAlgorithm = contentEncryptionAlgorithm_;
		}

		public void  Init()
		{
			contentType = null;
			contentEncryptionAlgorithm = null;
			encryptedContent = null;
		}

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int len = (explicitTagging) ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            Init();

            Asn1BerDecodeContext context_ = new Asn1BerDecodeContext(buffer, len);

            IntHolder introfbyte = new IntHolder();

            // Tag 6 (OBJECT IDENTIFIER) and then a constructed universal tag 16 (SEQUENCE) for the
            // algorithm must both be present. If either is missing, decoding throws.
            if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 6, introfbyte, false))
            {
                contentType = new Asn1ObjectIdentifier();
                contentType.Decode(buffer, true, introfbyte.mValue);
            }
            else
                throw new Asn1MissingRequiredException(buffer);

            if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.CONSTRUCTED, 16, introfbyte, false))
            {
                contentEncryptionAlgorithm = new AlgorithmIdentifier();
                contentEncryptionAlgorithm.Decode(buffer, true, introfbyte.mValue);
            }
            else
                throw new Asn1MissingRequiredException(buffer);

            // The [0] tag is primitive and implicit. The octet string is therefore decoded with
            // explicitTagging false and uses the length that came with the [0] tag.
            if (context_.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.PRIMITIVE, 0, introfbyte, true))
            {
                encryptedContent = new Asn1OctetString();
                encryptedContent.Decode(buffer, false, introfbyte.mValue);
            }
            // An outer end-of-contents marker exists only when this method itself matched an
            // indefinite-length SEQUENCE tag.
            if (explicitTagging && (len == Asn1Type.UNSPECIFIED_LENGTH))
                MatchTag(buffer, Asn1Tag.EOC);
        }
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalCount = 0;
			int encodeLength;
			
			if (encryptedContent != null)
			{
				// The octet string is written without its own tag, and the [0] primitive header
				// takes its place. For example, 16 encrypted bytes become 18 bytes in all, where
				// an explicit tag would have made 20.
				encodeLength = encryptedContent.Encode(buffer, false);
				encodeLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.PRIMITIVE, 0, encodeLength);
				totalCount += encodeLength;
			}
			
			// contentEncryptionAlgorithm and contentType are used without null checks, so both
			// must be set before Encode. contentType is written last so that it appears first.
			encodeLength = contentEncryptionAlgorithm.Encode(buffer, true);
			totalCount += encodeLength;
			
			encodeLength = contentType.Encode(buffer, true);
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
            if (contentType != null)
			{
                contentType.Print(_out, Resources._contentType, _level + 1);
			}
			if (contentEncryptionAlgorithm != null)
			{
                contentEncryptionAlgorithm.Print(_out, Resources._contentEncryptionAlgorithm, _level + 1);
			}
			if (encryptedContent != null)
			{
                encryptedContent.Print(_out, Resources.Encryptedcontent, _level + 1);
			}
            Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
