/*
 * Models a SEQUENCE of a required algorithm identifier, an optional octet string under context tag
 * [0] and a required octet string under context tag [2], and converts it to and from BER. Decode
 * clears the fields with Init and reads them in that order. Encode writes them in reverse, because
 * the encode buffer is filled from the end, so the SEQUENCE header goes in last. The constructors
 * without entityUInfo leave it null, and Encode treats null as absent.
 */
using BribeFen.Properties;

using System.IO;

using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class ECC_CMS_SharedInfo : Asn1Type
	{
		public AlgorithmIdentifier keyInfo;
		public Asn1OctetString entityUInfo;
		public Asn1OctetString suppPubInfo;

		static ECC_CMS_SharedInfo()
		{
			Asn1Type.SetKey2(_dercmsValues._rtkey);
		}

		public ECC_CMS_SharedInfo(): base()
		{
			Init();
		}

		public ECC_CMS_SharedInfo(
			AlgorithmIdentifier keyInfo_,
			Asn1OctetString entityUInfo_,
			Asn1OctetString suppPubInfo_): base()
		{
			keyInfo = keyInfo_;
			entityUInfo = entityUInfo_;
			suppPubInfo = suppPubInfo_;
		}

		public ECC_CMS_SharedInfo(
			AlgorithmIdentifier keyInfo_,
			Asn1OctetString suppPubInfo_): base()
		{
			keyInfo = keyInfo_;
			suppPubInfo = suppPubInfo_;
		}

		public ECC_CMS_SharedInfo(
			AlgorithmIdentifier keyInfo_,
			byte[] entityUInfo_,
			byte[] suppPubInfo_): base()
		{
			keyInfo = keyInfo_;
			entityUInfo = new Asn1OctetString(entityUInfo_);
			suppPubInfo = new Asn1OctetString(suppPubInfo_);
		}

		public ECC_CMS_SharedInfo(
			AlgorithmIdentifier keyInfo_,
			byte[] suppPubInfo_): base()
		{
			keyInfo = keyInfo_;
			suppPubInfo = new Asn1OctetString(suppPubInfo_);
		}

		public void  Init()
		{
			keyInfo = null;
			entityUInfo = null;
			suppPubInfo = null;
		}

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging, the SEQUENCE tag is matched here and its length bounds the
			// decode context. Otherwise the caller has already read the tag and passes its length
			// in.
			int len = (explicitTagging) ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

            Asn1BerDecodeContext context_ = new Asn1BerDecodeContext(buffer, len);

            IntHolder introfbyte = new IntHolder();

			if (context_.MatchElemTag(Asn1Tag.UNIVERSAL, Asn1Tag.CONSTRUCTED, 16, introfbyte, false))
			{
				keyInfo = new AlgorithmIdentifier();
				keyInfo.Decode(buffer, true, introfbyte.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

            if (context_.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, introfbyte, true))
			{
				// ByteCount taken before and after the inner decode gives the bytes the octet
				// string consumed. That count must equal the [0] wrapper's length unless the
				// length is indefinite. For example, an inner 04 03 followed by 3 bytes is 5
				// bytes, so a wrapper length of 5 passes and 6 throws.
				int msgLen = buffer.ByteCount;
				
				entityUInfo = new Asn1OctetString();
				entityUInfo.Decode(buffer, true, introfbyte.mValue);
				
				if (buffer.ByteCount - msgLen != introfbyte.mValue && introfbyte.mValue != Asn1Type.UNSPECIFIED_LENGTH)
					throw new Asn1InvalidLengthException();
			}
			if (context_.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 2, introfbyte, true))
			{
				int msgLen = buffer.ByteCount;
				
				suppPubInfo = new Asn1OctetString();
				suppPubInfo.Decode(buffer, true, introfbyte.mValue);
				
				if (buffer.ByteCount - msgLen != introfbyte.mValue && introfbyte.mValue != Asn1Type.UNSPECIFIED_LENGTH)
					throw new Asn1InvalidLengthException();
			}
			else
				throw new Asn1MissingRequiredException(buffer);
		}
		
		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalCount = 0;
			int encodeLength;
			
			// keyInfo and suppPubInfo are dereferenced without a null check, so both must be set
			// before Encode. The [2] header wraps the complete octet string encoding: 4 content
			// bytes make 6 inner bytes, and 8 bytes with the wrapper.
			encodeLength = suppPubInfo.Encode(buffer, true);
			encodeLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 2, encodeLength);
			totalCount += encodeLength;
			if (entityUInfo != null)
			{
				encodeLength = entityUInfo.Encode(buffer, true);
				encodeLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, encodeLength);
				totalCount += encodeLength;
			}
			
			encodeLength = keyInfo.Encode(buffer, true);
			totalCount += encodeLength;
			
			if (explicitTagging)
			{
				// The SEQUENCE length is the sum of every field already written, which is why the
				// header can only be added after them.
				totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
			}
			
			return totalCount;
		}
		
		public  override void Print(TextWriter _out, string _varName, int _level)
		{
            Indent(_out, _level);
            _out.WriteLine(_varName + Resources._Write_1);
            if (keyInfo != null)
			{
				keyInfo.Print(_out, Resources._keyInfo, _level + 1);
			}
			if (entityUInfo != null)
			{
                entityUInfo.Print(_out, Resources._entityUInfo, _level + 1);
			}
			if (suppPubInfo != null)
			{
                suppPubInfo.Print(_out, Resources._suppPubInfo, _level + 1);
			}
            Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
