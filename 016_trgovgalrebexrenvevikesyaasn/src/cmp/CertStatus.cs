/*
 * Holds a certificate hash, a request id and an optional status info, with BER encode, decode and
 * indented printing. Decode resets the fields through Init, then expects the hash and the id in
 * that order, and reads status info only when a SEQUENCE follows. Encode runs in reverse member
 * order into the back-to-front buffer and adds the outer SEQUENCE header only when explicit
 * tagging is requested.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class CertStatus : Asn1Type
	{
		static CertStatus()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public Asn1OctetString certHash;
		public Asn1Integer certReqId;
		public PKIStatusInfo statusInfo;

		public CertStatus()
		{
			Init();
		}

		public CertStatus(Asn1OctetString certHash_,
			   Asn1Integer certReqId_,
			   PKIStatusInfo statusInfo_)
		{
			certHash = certHash_;
			certReqId = certReqId_;
			statusInfo = statusInfo_;
		}

		/// <summary>
		/// Leaves statusInfo null, so Encode omits it.
		/// </summary>
		public CertStatus(Asn1OctetString certHash_,
			   Asn1Integer certReqId_)
		{
			certHash = certHash_;
			certReqId = certReqId_;
		}

		public CertStatus(byte[] certHash_,
			   long certReqId_,
			   PKIStatusInfo statusInfo_)
		{
			certHash = new Asn1OctetString(certHash_);
			certReqId = new Asn1Integer(certReqId_);
			statusInfo = statusInfo_;
		}

		public CertStatus(byte[] certHash_,
			   long certReqId_)
		{
			certHash = new Asn1OctetString(certHash_);
			certReqId = new Asn1Integer(certReqId_);
		}

		public void Init()
		{
			certHash = null;
			certReqId = null;
			statusInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Resets the fields so a reused instance does not keep an optional statusInfo from an
			// earlier decode.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			// The hash comes first as an OCTET STRING (universal primitive tag 4); any other
			// leading element throws.
			if (context.MatchElemTag((short)(0), 0, 4, lenHolder, false))
			{
				certHash = new Asn1OctetString();
				certHash.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag((short)(0), 0, 2, lenHolder, false))
			{
				certReqId = new Asn1Integer();
				certReqId.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Optional constructed SEQUENCE; if it is absent, decoding ends with statusInfo null.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				statusInfo = new PKIStatusInfo();
				statusInfo.Decode(buffer, true, lenHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int encodedLength;

			if (statusInfo != null) {
				encodedLength = statusInfo.Encode(buffer, true);
				totalLength += encodedLength;
			}

			// There is no null check here, so certReqId and certHash must be set before encoding.
			encodedLength = certReqId.Encode(buffer, true);
			totalLength += encodedLength;

			encodedLength = certHash.Encode(buffer, true);
			totalLength += encodedLength;


			// When explicitTagging is false the caller supplies the tag, and only the content
			// bytes are counted.
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " : {");

			if (certHash != null)
			{
				certHash.Print(_out, "certHash", _level + 1);
			}

			if (certReqId != null)
			{
				certReqId.Print(_out, "certReqId", _level + 1);
			}

			if (statusInfo != null)
			{
				statusInfo.Print(_out, "statusInfo", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
