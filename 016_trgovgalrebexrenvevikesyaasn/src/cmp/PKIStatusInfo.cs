/*
 * Holds a three-field ASN.1 SEQUENCE: a required status INTEGER, an optional free-text SEQUENCE
 * and an optional BIT STRING of failure flags. It converts this SEQUENCE to and from BER. Decode
 * matches the fields in that fixed order, and a field whose tag does not match is left null.
 * Encode writes them in reverse, and Print skips null fields.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PKIStatusInfo : Asn1Type
	{
		public PKIStatus status;

		public PKIFreeText statusString;

		public PKIFailureInfo failInfo;

		static PKIStatusInfo()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PKIStatusInfo()
		{
			Init();
		}

		public PKIStatusInfo(PKIStatus status_, PKIFreeText statusString_, PKIFailureInfo failInfo_)
		{
			status = status_;
			statusString = statusString_;
			failInfo = failInfo_;
		}

		public PKIStatusInfo(PKIStatus status_)
		{
			status = status_;
		}

		public PKIStatusInfo(long status_, PKIFreeText statusString_, PKIFailureInfo failInfo_)
		{
			status = new PKIStatus(status_);
			statusString = statusString_;
			failInfo = failInfo_;
		}

		public PKIStatusInfo(long status_)
		{
			status = new PKIStatus(status_);
		}

		public void Init()
		{
			status = null;
			statusString = null;
			failInfo = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicitTagging false, no SEQUENCE tag is read, and the caller-supplied
			// implicitLength bounds the contents.
			int num = (explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			// Clearing first keeps optional fields from a previous decode out of the result when
			// they are absent this time.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			IntHolder mValue = new IntHolder();
			// Universal class, primitive form, tag 2 is INTEGER. A missing status fails the whole
			// decode.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, mValue, false))
			{
				status = new PKIStatus();
				((Asn1Type)status).Decode(buffer, true, mValue.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Tag 16 with the constructed bit is a SEQUENCE. If it is absent, statusString stays
			// null and the BIT STRING check follows.
			if (asn1BerDecodeContext.MatchElemTag(0, 32, 16, mValue, false))
			{
				statusString = new PKIFreeText();
				statusString.Decode(buffer, true, mValue.mValue);
			}
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 3, mValue, false))
			{
				failInfo = new PKIFailureInfo();
				((Asn1Type)failInfo).Decode(buffer, true, mValue.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Fields are written back to front, failInfo first, so the output order is status,
			// statusString, failInfo.
			if (failInfo != null)
			{
				int num2 = ((Asn1Type)failInfo).Encode(buffer, true);
				num += num2;
			}
			if (statusString != null)
			{
				int num3 = statusString.Encode(buffer, true);
				num += num3;
			}
			// status is required, and a null status throws here.
			int num4 = ((Asn1Type)status).Encode(buffer, true);
			num += num4;
			if (explicitTagging)
			{
				num += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, num);
			}
			return num;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + jd.A());
			if (status != null)
			{
				((Asn1Type)status).Print(_out, jd.DR(), _level + 1);
			}
			if (statusString != null)
			{
				statusString.Print(_out, jd.Dr(), _level + 1);
			}
			if (failInfo != null)
			{
				((Asn1Type)failInfo).Print(_out, jd.DS(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(jd.b());
		}
	}
}
