/*
 * Holds the ASN.1 SEQUENCE of a PKIHeader followed by a PKIBody and converts it to and from BER.
 * Decode requires both parts and accepts the body only under a context-specific constructed tag
 * numbered 0 to 27. Encode writes the body first and then the header, because the buffer is filled
 * back to front. Print skips a null part.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using ja;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	public class ProtectedPart : Asn1Type
	{
		public PKIHeader header;

		public PKIBody body;

		static ProtectedPart()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}

		public ProtectedPart()
		{
			Init();
		}

		public ProtectedPart(PKIHeader header_, PKIBody body_)
		{
			header = header_;
			body = body_;
		}

		public void Init()
		{
			header = null;
			body = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// Implicit mode skips reading the SEQUENCE tag and uses implicitLength.
			int num = (explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			Init();
			Asn1BerDecodeContext asn1BerDecodeContext = new Asn1BerDecodeContext(buffer, num);
			IntHolder mValue = new IntHolder();
			// The header must open the contents as a universal constructed SEQUENCE.
			if (asn1BerDecodeContext.MatchElemTag(0, 32, 16, mValue, false))
			{
				header = new PKIHeader();
				header.Decode(buffer, true, mValue.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// Contents that end right after the header are rejected, because the body is required.
			if (asn1BerDecodeContext.Expired())
			{
				throw new Asn1MissingRequiredException(buffer);
			}
			// PeekTag inspects the next tag without consuming it, so the body's own Decode can
			// still read it.
			Asn1Tag asn1Tag = buffer.PeekTag();
			// Only tags [0] through [27], in context-specific constructed form, are accepted as a
			// body. Any other tag, such as [28], raises a missing-required error.
			if (asn1Tag.Equals(128, 32, 0) || asn1Tag.Equals(128, 32, 1) || asn1Tag.Equals(128, 32, 2) || asn1Tag.Equals(128, 32, 3) || asn1Tag.Equals(128, 32, 4) || asn1Tag.Equals(128, 32, 5) || asn1Tag.Equals(128, 32, 6) || asn1Tag.Equals(128, 32, 7) || asn1Tag.Equals(128, 32, 8) || asn1Tag.Equals(128, 32, 9) || asn1Tag.Equals(128, 32, 10) || asn1Tag.Equals(128, 32, 11) || asn1Tag.Equals(128, 32, 12) || asn1Tag.Equals(128, 32, 13) || asn1Tag.Equals(128, 32, 14) || asn1Tag.Equals(128, 32, 15) || asn1Tag.Equals(128, 32, 16) || asn1Tag.Equals(128, 32, 17) || asn1Tag.Equals(128, 32, 18) || asn1Tag.Equals(128, 32, 19) || asn1Tag.Equals(128, 32, 20) || asn1Tag.Equals(128, 32, 21) || asn1Tag.Equals(128, 32, 22) || asn1Tag.Equals(128, 32, 23) || asn1Tag.Equals(128, 32, 24) || asn1Tag.Equals(128, 32, 25) || asn1Tag.Equals(128, 32, 26) || asn1Tag.Equals(128, 32, 27))
			{
				body = new PKIBody();
				((Asn1Type)body).Decode(buffer, true, mValue.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			// Writing back to front puts the body bytes last in the output. A null body or header
			// throws.
			int num2 = ((Asn1Type)body).Encode(buffer, true);
			num += num2;
			num2 = header.Encode(buffer, true);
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
			if (header != null)
			{
				header.Print(_out, jd.FV(), _level + 1);
			}
			if (body != null)
			{
				((Asn1Type)body).Print(_out, jd.HW(), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(jd.b());
		}
	}
}
