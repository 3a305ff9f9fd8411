/*
 * Holds a BER SEQUENCE whose required first member is a SEQUENCE OF ESSCertIDv2 entries, followed
 * by an optional SEQUENCE OF policy information. Neither member has its own tag. Decode requires
 * the certificate list and takes policies only when a second SEQUENCE follows. Encode writes the
 * two in reverse order because the buffer fills from the end.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	public class SigningCertificateV2 : Asn1Type
	{
		public _SeqOfESSCertIDv2 certs;

		public _SeqOfPolicyInformation policies;

		public SigningCertificateV2()
		{
			Init();
		}


		public SigningCertificateV2(_SeqOfESSCertIDv2 certs_, _SeqOfPolicyInformation policies_)
		{
			certs = certs_;
			policies = policies_;
		}


		public SigningCertificateV2(_SeqOfESSCertIDv2 certs_)
		{
			certs = certs_;
		}


		public void Init()
		{
			certs = null;
			policies = null;
		}


		static SigningCertificateV2()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqOflen = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();


			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqOflen);
			IntHolder elemLen = new IntHolder();

			// Both members are untagged SEQUENCEs, so order alone decides that the first becomes
			// certs and any second one becomes policies.
			if (context.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				certs = new _SeqOfESSCertIDv2();
				certs.Decode(buffer, true, elemLen.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (context.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				policies = new _SeqOfPolicyInformation();
				policies.Decode(buffer, true, elemLen.mValue);
			}

			// When the outer SEQUENCE was read with length -9999, its end-of-contents marker is
			// matched only if this call consumed the outer tag.
			if (explicitTagging)
			{
				if (seqOflen == - 9999)
				{
					Asn1Type.MatchTag(buffer, Asn1Tag.EOC);
				}
			}
		}  // decode


		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int seqOfLen = 0;
			int sublen;
			if (policies != null)
			{
						
				sublen = policies.Encode(buffer, true);
				seqOfLen += sublen;
			}


						
			// certs must be non-null before encoding, while policies may be null and is then
			// omitted.
			sublen = certs.Encode(buffer, true);
			seqOfLen += sublen;


			if (explicitTagging)
			{
				seqOfLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, seqOfLen);
			}

			return seqOfLen;
		}
		// encode



		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");

			if (certs != null)
			{
				certs.Print(_out, ja.jd.dS(), _level + 1);
			}
			if (policies != null)
			{
				policies.Print(_out, ja.jd.gc(), _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
