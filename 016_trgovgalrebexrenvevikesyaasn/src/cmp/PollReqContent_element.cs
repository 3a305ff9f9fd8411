/*
 * Holds a one-field ASN.1 SEQUENCE containing a required INTEGER, certReqId, and converts it to
 * and from BER. Decode fails if the INTEGER is absent. Encode writes it followed by an optional
 * SEQUENCE header.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class PollReqContent_element : Asn1Type
	{
		public Asn1Integer certReqId;

		static PollReqContent_element()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public PollReqContent_element()
		{
			Init();
		}

		public PollReqContent_element(Asn1Integer certReqId_)
		{
			certReqId = certReqId_;
		}

		public PollReqContent_element(long certReqId_)
		{
			certReqId = new Asn1Integer(certReqId_);
		}

		public void Init()
		{
			certReqId = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// In implicit mode the tag was already read, and implicitLength gives the content
			// length.
			int num = (explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			IntHolder mValue = new IntHolder();
			// A universal primitive tag 2 (INTEGER) must come first. Otherwise the
			// missing-required exception below is thrown.
			if (asn1BerDecodeContext.MatchElemTag(0, 0, 2, mValue, false))
			{
				certReqId = new Asn1Integer();
				((Asn1Type)certReqId).Decode(buffer, true, mValue.mValue);
				return;
			}
			throw new Asn1MissingRequiredException(buffer);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// A null certReqId throws here.
			int num2 = ((Asn1Type)certReqId).Encode(buffer, true);
			num += num2;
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
			Indent(_out, _level);
			_out.WriteLine(jd.b());
		}
	}
}
