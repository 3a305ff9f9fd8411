/*
 * Holds a required status info with an optional integer error code and optional free-text details,
 * with BER conversion and printing. Decode resets the fields and requires a leading SEQUENCE for
 * the status. It then picks up an INTEGER and a further SEQUENCE only when they appear in that
 * order. Encode writes details, code, then status into the back-to-front buffer, so the bytes read
 * status, code, details.
 */
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class ErrorMsgContent : Asn1Type
	{
		static ErrorMsgContent()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public PKIStatusInfo pKIStatusInfo;
		public Asn1Integer errorCode;
		public PKIFreeText errorDetails;

		public ErrorMsgContent()
		{
			Init();
		}

		public ErrorMsgContent(PKIStatusInfo pKIStatusInfo_,
			   Asn1Integer errorCode_,
			   PKIFreeText errorDetails_)
		{
			pKIStatusInfo = pKIStatusInfo_;
			errorCode = errorCode_;
			errorDetails = errorDetails_;
		}

		/// <summary>
		/// Sets only the required member; the two optional members stay null and are left out of
		/// Encode.
		/// </summary>
		public ErrorMsgContent(PKIStatusInfo pKIStatusInfo_)
		{
			pKIStatusInfo = pKIStatusInfo_;
		}

		public ErrorMsgContent(PKIStatusInfo pKIStatusInfo_,
			   long errorCode_,
			   PKIFreeText errorDetails_)
		{
			pKIStatusInfo = pKIStatusInfo_;
			errorCode = new Asn1Integer(errorCode_);
			errorDetails = errorDetails_;
		}

		public void Init()
		{
			pKIStatusInfo = null;
			errorCode = null;
			errorDetails = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				pKIStatusInfo = new PKIStatusInfo();
				pKIStatusInfo.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Optional INTEGER (universal primitive tag 2); when it is missing, matching moves on
			// to errorDetails.
			if (context.MatchElemTag((short)(0), 0, 2, lenHolder, false))
			{
				errorCode = new Asn1Integer();
				errorCode.Decode(buffer, true, lenHolder.mValue);
			}

			// errorDetails is matched by a constructed SEQUENCE tag, so PKIFreeText is read as a
			// SEQUENCE here.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				errorDetails = new PKIFreeText();
				errorDetails.Decode(buffer, true, lenHolder.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int encodedLength;

			if (errorDetails != null) {
				encodedLength = errorDetails.Encode(buffer, true);
				totalLength += encodedLength;
			}

			if (errorCode != null) {
				encodedLength = errorCode.Encode(buffer, true);
				totalLength += encodedLength;
			}

			// pKIStatusInfo is required and is not null-checked.
			encodedLength = pKIStatusInfo.Encode(buffer, true);
			totalLength += encodedLength;


			// Example: a 5-byte status and a 3-byte code give 8 content bytes; with the 2-byte
			// header, Encode returns 10.
			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " : {");

			if (pKIStatusInfo != null)
			{
				pKIStatusInfo.Print(_out, "pKIStatusInfo", _level + 1);
			}

			if (errorCode != null)
			{
				errorCode.Print(_out, "errorCode", _level + 1);
			}

			if (errorDetails != null)
			{
				errorDetails.Print(_out, "errorDetails", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
