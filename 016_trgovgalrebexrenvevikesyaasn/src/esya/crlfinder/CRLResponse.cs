/*
 * Represents an ASN.1 SEQUENCE of a required ENUMERATED status followed by an optional constructed
 * responseBytes element, and converts it to and from BER. Decode maps the status integer through
 * CRLResponseStatus.ValueOf, then reads responseBytes only if a SEQUENCE follows. Encode omits
 * responseBytes when it is null and writes the status after it, because the buffer fills from the
 * back.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
	
	using System;
	using Com.Objsys.Asn1.Runtime;

	public class CRLResponse:Asn1Type
	{
		public CRLResponseStatus responseStatus;
		public CRLResponse_responseBytes responseBytes;
		
		static CRLResponse()
		{
			Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_crlfinderValues._rtkey);
		}
		
		public CRLResponse()
		{
			Init();
		}
		
		public CRLResponse(CRLResponseStatus responseStatus_, CRLResponse_responseBytes responseBytes_)
		{
			responseStatus = responseStatus_;
			responseBytes = responseBytes_;
		}
		
		/// <summary>
		/// For responses that carry only a status; responseBytes stays null and is left out when
		/// encoding.
		/// </summary>
		public CRLResponse(CRLResponseStatus responseStatus_):this(responseStatus_, null)
		{
		}
		
		public void  Init()
		{
			responseStatus = null;
			responseBytes = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int mark = explicitTagging?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			// Init resets responseBytes to null, so it stays null when the optional element is
			// absent.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, mark);
			IntHolder lenHolder = new IntHolder();
			if (context.MatchElemTag((System.Int16) 0, 0, 10, lenHolder, false))
			{
				int i;
				i = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, lenHolder.mValue);
				responseStatus = CRLResponseStatus.ValueOf(i);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// There is no else branch: a missing SEQUENCE here is valid and leaves responseBytes
			// unset.
			if (context.MatchElemTag((System.Int16) 0, 32, 16, lenHolder, false))
			{
				responseBytes = new CRLResponse_responseBytes();
				responseBytes.Decode(buffer, true, lenHolder.mValue);
			}
			return ;
		}
		
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalBytes_ = 0, enclen_;
			// Example: with responseBytes null and a status value that fits in one byte, only 0A
			// 01 and that byte are written (3 bytes); explicit tagging adds 30 03, returning 5.
			if (responseBytes != null)
			{
				enclen_ = responseBytes.Encode(buffer, true);
				totalBytes_ += enclen_;
			}
			// responseStatus is required and must be non-null here.
			enclen_ = responseStatus.Encode(buffer, true);
			totalBytes_ += enclen_;
			if (explicitTagging)
			{
				totalBytes_ += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytes_);
			}
			return totalBytes_;
		}
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (responseStatus != null)
			{
				responseStatus.Print(_out, ja.jd.dx(), _level + 1);
			}
			if (responseBytes != null)
			{
				responseBytes.Print(_out, ja.jd.dY(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
