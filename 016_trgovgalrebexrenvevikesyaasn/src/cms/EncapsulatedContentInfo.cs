/*
 * Models a SEQUENCE of a required content-type object identifier and optional content octets under
 * explicit context tag [0], and converts it to and from BER. Decode clears the fields with Init,
 * reads them in order and consumes end-of-contents markers after indefinite lengths. Encode writes
 * the fields last to first into the backward-filled buffer, then adds the SEQUENCE header. A null
 * eContent is left out of the encoding.
 */
using BribeFen.Properties;

using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class EncapsulatedContentInfo : Asn1Type
	{
		public Asn1ObjectIdentifier eContentType;
		public Asn1OctetString eContent;

		static EncapsulatedContentInfo()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public EncapsulatedContentInfo(): base()
		{
			Init();
		}

		public EncapsulatedContentInfo(
			Asn1ObjectIdentifier eContentType_,
			Asn1OctetString eContent_): base()
		{
			eContentType = eContentType_;
			eContent = eContent_;
		}

		public EncapsulatedContentInfo(
			Asn1ObjectIdentifier eContentType_): base()
		{
			eContentType = eContentType_;
		}

		public EncapsulatedContentInfo(
			int[] eContentType_,
			byte[] eContent_): base()
		{
			eContentType = new Asn1ObjectIdentifier(eContentType_);
			eContent = new Asn1OctetString(eContent_);
		}

		public EncapsulatedContentInfo(
			int[] eContentType_): base()
		{
			eContentType = new Asn1ObjectIdentifier(eContentType_);
		}

		public void  Init()
		{
			eContentType = null;
			eContent = null;
		}

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int len = (explicitTagging) ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            Init();

            Asn1BerDecodeContext context_ = new Asn1BerDecodeContext(buffer, len);

            IntHolder introfbyte = new IntHolder();

            // Universal primitive tag 6 is OBJECT IDENTIFIER. Without it, the required content
            // type is missing and decoding throws.
            if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.PRIMITIVE, 6, introfbyte, false))
            {
                eContentType = new Asn1ObjectIdentifier();
                eContentType.Decode(buffer, true, introfbyte.mValue);
            }
            else
                throw new Asn1MissingRequiredException(buffer);

            if (context_.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, introfbyte, true))
            {
                int msgLen = buffer.ByteCount;

                eContent = new Asn1OctetString();
                eContent.Decode(buffer, true, introfbyte.mValue);

                if (buffer.ByteCount - msgLen != introfbyte.mValue && introfbyte.mValue != Asn1Type.UNSPECIFIED_LENGTH)
                    throw new Asn1InvalidLengthException();

                // An indefinite-length [0] wrapper ends with its own end-of-contents marker. That
                // marker must be consumed before the outer SEQUENCE's marker is matched below.
                if (introfbyte.mValue == Asn1Type.UNSPECIFIED_LENGTH)
                    MatchTag(buffer, Asn1Tag.EOC);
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
			
			if (eContent != null)
			{
				// For example, 5 content bytes encode to 7 bytes as an octet string and 9 bytes
				// with the [0] header. With an 11-byte identifier the fields total 20 bytes, and
				// the SEQUENCE header makes 22.
				encodeLength = eContent.Encode(buffer, true);
				encodeLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, encodeLength);
				totalCount += encodeLength;
			}
			
			// eContentType is used without a null check, so it must be set before Encode.
			encodeLength = eContentType.Encode(buffer, true);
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
            if (eContentType != null)
			{
                eContentType.Print(_out, Resources._eContentType, _level + 1);
			}
			if (eContent != null)
			{
                eContent.Print(_out, Resources._eContent, _level + 1);
			}
            Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
