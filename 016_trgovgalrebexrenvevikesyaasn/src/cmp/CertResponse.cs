/*
 * Holds a required request id and status, an optional key pair and optional octet-string info, and
 * moves them between objects and BER. Decode clears all fields with Init, then reads the members
 * in declared order. It throws for a missing required member and leaves absent optional ones null.
 * Encode writes the members in reverse order because the buffer is filled back to front, so the
 * wire order matches what Decode expects.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class CertResponse : Asn1Type
	{
		static CertResponse()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public Asn1Integer certReqId;
		public PKIStatusInfo status;
		public CertifiedKeyPair certifiedKeyPair;
		public Asn1OctetString rspInfo;

		public CertResponse()
		{
			Init();
		}

		public CertResponse(Asn1Integer certReqId_,
			   PKIStatusInfo status_,
			   CertifiedKeyPair certifiedKeyPair_,
			   Asn1OctetString rspInfo_)
		{
			certReqId = certReqId_;
			status = status_;
			certifiedKeyPair = certifiedKeyPair_;
			rspInfo = rspInfo_;

		}

		public CertResponse(Asn1Integer certReqId_,
			   PKIStatusInfo status_)
		{
			certReqId = certReqId_;
			status = status_;
		}

		public CertResponse(long certReqId_,
			   PKIStatusInfo status_,
			   CertifiedKeyPair certifiedKeyPair_,
			   byte[] rspInfo_)
		{
			certReqId = new Asn1Integer(certReqId_);
			status = status_;
			certifiedKeyPair = certifiedKeyPair_;
			rspInfo = new Asn1OctetString(rspInfo_);

		}

		public CertResponse(long certReqId_,
			   PKIStatusInfo status_)
		{
			certReqId = new Asn1Integer(certReqId_);
			status = status_;
		}

		public void Init()
		{
			certReqId = null;
			status = null;
			certifiedKeyPair = null;
			rspInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears earlier values so that optional fields absent from this input end up null
			// rather than keeping old data.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			// Universal primitive tag 2 is INTEGER; the request id must come first or decoding
			// throws.
			if (context.MatchElemTag((short)(0), 0, 2, lenHolder, false))
			{
				certReqId = new Asn1Integer();
				certReqId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Class 0, constructed form (32), number 16 is a SEQUENCE header.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				status = new PKIStatusInfo();
				status.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Optional, and matched by the same SEQUENCE tag as status, so it is read only when
			// another SEQUENCE follows status.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				certifiedKeyPair = new CertifiedKeyPair();
				certifiedKeyPair.Decode(buffer, true, lenHolder.mValue);
			}

			// Universal primitive tag 4 is OCTET STRING; when it is absent, rspInfo stays null.
			if (context.MatchElemTag((short)(0), 0, 4, lenHolder, false))
			{
				rspInfo = new Asn1OctetString();
				rspInfo.Decode(buffer, true, lenHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int encodedLength;

			// Optional members are written only when non-null; status and certReqId have no check
			// and must be set.
			if (rspInfo != null) {
				encodedLength = rspInfo.Encode(buffer, true);
				totalLength += encodedLength;
			}

			if (certifiedKeyPair != null) {
				encodedLength = certifiedKeyPair.Encode(buffer, true);
				totalLength += encodedLength;
			}

			encodedLength = status.Encode(buffer, true);
			totalLength += encodedLength;

			encodedLength = certReqId.Encode(buffer, true);
			totalLength += encodedLength;


			// Example: 20 content bytes gain a one-byte SEQUENCE tag and a one-byte length, so 22
			// is returned.
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " : {");

			if (certReqId != null)
			{
				certReqId.Print(_out, "certReqId", _level + 1);
			}

			if (status != null)
			{
				status.Print(_out, "status", _level + 1);
			}

			if (certifiedKeyPair != null)
			{
				certifiedKeyPair.Print(_out, "certifiedKeyPair", _level + 1);
			}

			if (rspInfo != null)
			{
				rspInfo.Print(_out, "rspInfo", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
