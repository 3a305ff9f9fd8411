/*
 * Models a SEQUENCE of three optional components. The first is a GeneralNames value carried under
 * its own universal SEQUENCE tag; the other two are context-tagged constructed elements, [0] and
 * [1], holding IssuerSerial and ObjectDigestInfo. Decode matches each tag in turn and leaves a
 * field null when its tag is not next. Encode writes the present fields back to front and wraps
 * the tagged ones in their [n] headers.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	public class V2Form : Asn1Type
	{
		public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames  issuerName;
		public IssuerSerial  baseCertificateID;
		public ObjectDigestInfo  objectDigestInfo;

		static V2Form()
		{
			Asn1Type.SetKey2(_attrcertValues._rtkey);
		}

		public V2Form()
		{
			Init();
		}
    
		public V2Form(
			tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames  issuerName_
			, IssuerSerial  baseCertificateID_
			, ObjectDigestInfo  objectDigestInfo_)
		{
			issuerName = issuerName_;
			baseCertificateID = baseCertificateID_;
			objectDigestInfo = objectDigestInfo_;
		}
    
		/**
		 * Resets all elements of this message to their default values.
		 *
		 */
		public void  Init()
		{
			issuerName = null;
			baseCertificateID = null;
			objectDigestInfo = null;
		}


		/**
		 * Decodes a Asn1BerDecodeBuffer into a set of objects.
		 *
		 */

		public  override void Decode(Asn1BerDecodeBuffer buffer,
		   bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ?
				Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        
			Init();

			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext(buffer, len);

			IntHolder lenHolder = new IntHolder();

			// Class 0, constructed bit 32 and number 16 form the universal SEQUENCE tag, so
			// issuerName is recognised by that tag and not by a context tag.
			if(context.MatchElemTag(0,32,16, lenHolder,false))
			{
				issuerName = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames   ();
				issuerName.Decode(buffer, true, lenHolder.mValue);
			}
			// Class 128 with bit 32 is the context-specific constructed tag [0]; IssuerSerial
			// decodes its contents implicitly, using the length taken from that tag.
			if(context.MatchElemTag(128,32,0, lenHolder,true))
			{
				int bytesRead1 = buffer.ByteCount;
				baseCertificateID = new IssuerSerial  ();
				baseCertificateID.Decode(buffer, false, lenHolder.mValue);
        
				// The bytes consumed, measured by ByteCount before and after, must equal the tag's
				// length; a [0] of length 20 must read exactly 20 bytes. The check is skipped when
				// the length is -9999.
				if (((buffer.ByteCount - bytesRead1) != lenHolder.mValue) &&
					(lenHolder.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
			// [1] is matched after [0], so when both are present they must come in that order.
			if(context.MatchElemTag(128,32,1, lenHolder,true))
			{
				int bytesRead1 = buffer.ByteCount;
				objectDigestInfo = new ObjectDigestInfo  ();
				objectDigestInfo.Decode(buffer, false, lenHolder.mValue);
        
				if (((buffer.ByteCount - bytesRead1) != lenHolder.mValue) &&
					(lenHolder.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
		}

		/**
		 * Encodes this message into a Asn1BerEncodeBuffer.
		 *
		 */

		public  override int Encode(Asn1BerEncodeBuffer buffer,
		   bool explicitTagging)
		{
			int totalSize = 0;
			int encodeLength;
        
			if (objectDigestInfo != null)
			{
				encodeLength = objectDigestInfo.Encode(buffer, false);
				// The content is encoded without its own tag, and then the [1] header with that
				// length is prepended; [0] below is handled the same way.
				encodeLength += buffer.EncodeTagAndLength(128,32,1,encodeLength);
				totalSize += encodeLength;
			}

			if (baseCertificateID != null)
			{
				encodeLength = baseCertificateID.Encode(buffer, false);
				encodeLength += buffer.EncodeTagAndLength(128,32,0,encodeLength);
				totalSize += encodeLength;
			}

			if (issuerName != null)
			{
				// GeneralNames writes its own SEQUENCE tag, which is how Decode recognises it.
				encodeLength = issuerName.Encode(buffer, true);
				totalSize += encodeLength;
			}        

			if (explicitTagging)
			{
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);
			}

			return totalSize;
		}


		public  override void Print(TextWriter _out
		   , string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
			if(issuerName != null)
				issuerName.Print(_out, ja.jd.hV(), _level+1);

			if(baseCertificateID != null)
				baseCertificateID.Print(_out, ja.jd.hJ(), _level+1);

			if(objectDigestInfo != null)
				objectDigestInfo.Print(_out, ja.jd.hm(), _level+1);

			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}

	}

}
