/*
 * Holds a three-field ASN.1 SEQUENCE of two required INTEGERs, certReqId and checkAfter, and an
 * optional free-text SEQUENCE, reason. It converts this SEQUENCE to and from BER. Because both
 * INTEGERs share one tag, only their position tells them apart. Decode and Encode must keep the
 * same field order.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PollRepContent_element : Asn1Type
	{
		public Asn1Integer certReqId;

		public Asn1Integer checkAfter;

		public PKIFreeText reason;

		static PollRepContent_element()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PollRepContent_element()
		{
			Init();
		}

		public PollRepContent_element(Asn1Integer certReqId_, Asn1Integer checkAfter_, PKIFreeText reason_)
		{
			certReqId = certReqId_;
			checkAfter = checkAfter_;
			reason = reason_;
		}

		/// <summary>
		/// reason is left null, so Encode omits it.
		/// </summary>
		public PollRepContent_element(Asn1Integer certReqId_, Asn1Integer checkAfter_)
		{
			certReqId = certReqId_;
			checkAfter = checkAfter_;
		}

		/// <summary>
		/// The long values are wrapped in new Asn1Integer objects.
		/// </summary>
		public PollRepContent_element(long certReqId_, long checkAfter_, PKIFreeText reason_)
		{
			certReqId = new Asn1Integer(certReqId_);
			checkAfter = new Asn1Integer(checkAfter_);
			reason = reason_;
		}

		public PollRepContent_element(long certReqId_, long checkAfter_)
		{
			certReqId = new Asn1Integer(certReqId_);
			checkAfter = new Asn1Integer(checkAfter_);
		}

		public void Init()
		{
			certReqId = null;
			checkAfter = null;
			reason = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int num = (explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			// Clearing first prevents a reason from an earlier decode from surviving when it is
			// absent this time.
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			IntHolder mValue = new IntHolder();
			// The first INTEGER is always taken as certReqId. For contents INTEGER 5, INTEGER 60,
			// this gives certReqId 5 and checkAfter 60.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, mValue, false))
			{
				certReqId = new Asn1Integer();
				((Asn1Type)certReqId).Decode(buffer, true, mValue.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// A SEQUENCE holding only one INTEGER fails here with a missing-required error.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, mValue, false))
			{
				checkAfter = new Asn1Integer();
				((Asn1Type)checkAfter).Decode(buffer, true, mValue.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Only a trailing SEQUENCE after both INTEGERs is read as reason.
			if (asn1BerDecodeContext.MatchElemTag(0, 32, 16, mValue, false))
			{
				reason = new PKIFreeText();
				reason.Decode(buffer, true, mValue.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Writing back to front, reason goes first, then checkAfter, then certReqId, so the
			// output order is certReqId, checkAfter, reason.
			if (reason != null)
			{
				int num2 = reason.Encode(buffer, true);
				num += num2;
			}
			// checkAfter and certReqId are required, and a null value in either throws here.
			int num3 = ((Asn1Type)checkAfter).Encode(buffer, true);
			num += num3;
			int num4 = ((Asn1Type)certReqId).Encode(buffer, true);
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
			if (certReqId != null)
			{
				((Asn1Type)certReqId).Print(_out, jd.FX(), _level + 1);
			}
			if (checkAfter != null)
			{
				((Asn1Type)checkAfter).Print(_out, jd.Hx(), _level + 1);
			}
			if (reason != null)
			{
				reason.Print(_out, jd.HY(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(jd.b());
		}
	}
}
