/*
 * Holds a BER SEQUENCE of a required SEQUENCE OF ESS certificate IDs, followed by an optional
 * SEQUENCE OF policy information. Neither member has its own tag. Decode requires certs and reads
 * policies only if another SEQUENCE follows. Encode writes policies before certs because the
 * buffer fills from the end. Print shows the non-null members.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;


	public class SigningCertificate : Asn1Type
	{
		public _SeqOfESSCertID certs;

		public _SeqOfPolicyInformation policies;

		public SigningCertificate()
		{
			Init();
		}


		public SigningCertificate(_SeqOfESSCertID certs_, _SeqOfPolicyInformation policies_)
		{
			certs = certs_;
			policies = policies_;
		}


		public SigningCertificate(_SeqOfESSCertID certs_)
		{
			certs = certs_;
		}


		public void Init()
		{
			certs = null;
			policies = null;
		}


		static SigningCertificate()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqOflen = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();


			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqOflen);
			IntHolder elemLen = new IntHolder();

			// Both members carry the universal SEQUENCE tag, so only their position tells them
			// apart: the first SEQUENCE is certs and a second one is policies.
			if (context.MatchElemTag((short) 0, (short) 32, 16, elemLen, false))
			{
				certs = new _SeqOfESSCertID();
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

			// An outer length of -9999 is closed by an end-of-contents marker, which is consumed
			// here only under explicit tagging.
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


						
			// certs is dereferenced without a null check, so it must be set before encoding. A
			// null policies is simply left out.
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
