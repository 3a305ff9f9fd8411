/*
 * Holds two optional collections, certificates under context tag [0] and revocation information
 * under [1], in a SEQUENCE. Decode tries each tag in order, decodes the contents implicitly and
 * checks that the bytes used match the length in the tag. Encode writes crls before certs because
 * the buffer fills back to front, adding each context tag after its content.
 */
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OriginatorInfo : Asn1Type
	{
		public CertificateSet certs;
		public RevocationInfoChoices crls;
		
		static OriginatorInfo()
		{
			SetKey2(_cmsValues._rtkey);
		}
		
		public OriginatorInfo()
		{
			Init();
		}
		
		public OriginatorInfo(CertificateSet certs_, RevocationInfoChoices crls_)
		{
			certs = certs_;
			crls = crls_;
		}

		public void  Init()
		{
			certs = null;
			crls = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();
			// The last argument lets this tag be missing, in which case certs stays null after
			// Init.
			if (context.MatchElemTag((short) 128, (short) 32, (int) 0, lenHolder, true))
			{
				// ByteCount is sampled before and after the decode so the bytes consumed can be
				// compared with the tag's stated length.
				int lengthDelta = buffer.ByteCount;
				
				certs = new CertificateSet();
				certs.Decode(buffer, false, lenHolder.mValue);
				lengthDelta = buffer.ByteCount - lengthDelta;
				// A mismatch is rejected unless the length is the -9999 marker, which gives no
				// fixed count. In that case the end-of-contents tag that closes the field is read
				// next.
				if (lengthDelta != lenHolder.mValue && lenHolder.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
				
				if (lenHolder.mValue == - 9999)
				{
					MatchTag(buffer, Asn1Tag.EOC);
				}
			}
			
			if (context.MatchElemTag((short) 128, (short) 32, (int) 1, lenHolder, true))
			{
				int lengthDelta = buffer.ByteCount;
				
				crls = new RevocationInfoChoices();
				crls.Decode(buffer, false, lenHolder.mValue);
				lengthDelta = buffer.ByteCount - lengthDelta;
				if (lengthDelta != lenHolder.mValue && lenHolder.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
				
				if (lenHolder.mValue == - 9999)
				{
					MatchTag(buffer, Asn1Tag.EOC);
				}
			}
			
			// Closes the outer SEQUENCE the same way when it was given with the -9999 length
			// marker.
			if (explicitTagging && totalLength == - 9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			if (crls != null)
			{
				_bytes = crls.Encode(buffer, false);
				// For example, crls content of 30 bytes gets a [1] tag and a one-byte length, so
				// 32 bytes are added.
				_bytes += buffer.EncodeTagAndLength((short) 128, (short) 32, 1, _bytes);
				encodedLength += _bytes;
			}
			
			if (certs != null)
			{
				_bytes = certs.Encode(buffer, false);
				_bytes += buffer.EncodeTagAndLength((short) 128, (short) 32, 0, _bytes);
				encodedLength += _bytes;
			}
			
			if (explicitTagging)
			{
				encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			
			if (certs != null)
			{
				certs.Print(_out, "certs", _level + 1);
			}
			
			if (crls != null)
			{
				crls.Print(_out, "crls", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
