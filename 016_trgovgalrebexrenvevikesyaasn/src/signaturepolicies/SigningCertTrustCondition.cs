/*
 * Pairs the trust trees for a signer's certificate with its revocation requirements and converts
 * the pair to and from a BER SEQUENCE. Both parts use the universal SEQUENCE tag and are told
 * apart by order. Decode throws Asn1MissingRequiredException if either part is missing. Encode
 * writes the revocation part before the trust trees, because the buffer is filled from the end.
 * Print writes a header line, each non-null part one level deeper, then a closing line.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*element SigningCertTrustCondition*/
	using System;
	using Com.Objsys.Asn1.Runtime;
	using System.IO;

	public class SigningCertTrustCondition : Asn1Type
	{
		public CertificateTrustTrees signerTrustTrees;
		public CertRevReq signerRevReq;

		static SigningCertTrustCondition() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SigningCertTrustCondition ()
		{
			Init ();
		}

		/*constructor*/
		public SigningCertTrustCondition (CertificateTrustTrees signerTrustTrees_,CertRevReq signerRevReq_)
		{
			signerTrustTrees = signerTrustTrees_;
			signerRevReq = signerRevReq_;
		}

		public void Init()
		{
			signerTrustTrees = null;
			signerRevReq = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Both fields are reset first, so that no data from an earlier decode survives into
			// this one.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, seqLen);
			IntHolder val_ = new IntHolder ();
  
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				signerTrustTrees = new CertificateTrustTrees ();
				signerTrustTrees.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				signerRevReq = new CertRevReq ();
				signerRevReq.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int encLen;

			// For example, a 40-byte revocation part and a 60-byte trust-tree part give 100, and
			// explicit tagging adds a 2-byte header, for a total of 102.
			encLen = signerRevReq.Encode (buffer, true);
			encodedLength += encLen;

			encLen = signerTrustTrees.Encode (buffer, true);
			encodedLength += encLen;
  
			if (explicitTagging) 
			{
				encodedLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, encodedLength);
			}
			return encodedLength;
		}

		public override void Print (TextWriter _out, string _varName, int _level)
		{
			Indent (_out, _level);
			_out.WriteLine (_varName + ja.jd.A());

			if (signerTrustTrees != null) 
			{
				signerTrustTrees.Print (_out, ja.jd.DE(), _level + 1);
			}
			if (signerRevReq != null) 
			{
				signerRevReq.Print (_out, ja.jd.De(), _level + 1);
			}
			Indent (_out, _level);
			_out.WriteLine (ja.jd.b());
		}

	}

}
