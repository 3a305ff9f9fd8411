/*
 * Holds a signature validation policy made of a signing period, common rules, commitment rules and
 * optional extensions, and converts it to and from a BER SEQUENCE. All four parts carry the same
 * universal constructed SEQUENCE tag, so Decode tells them apart only by position. The first three
 * parts are required, and the fourth is taken only if the next element still matches. Encode walks
 * the parts in reverse for the backwards-filled buffer and skips the extensions when they are
 * null. Print writes a header line, each non-null part one level deeper, then a closing line.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*element SignatureValidationPolicy*/
	using System;
	using Com.Objsys.Asn1.Runtime;
	using System.IO;

	public class SignatureValidationPolicy : Asn1Type
	{
		public SigningPeriod signingPeriod;
		public CommonRules commonRules;
		public CommitmentRules commitmentRules;
		public SignPolExtensions signPolExtensions;

		static SignatureValidationPolicy() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SignatureValidationPolicy ()
		{
			Init ();
		}

		/*constructor*/
		public SignatureValidationPolicy (SigningPeriod signingPeriod_,CommonRules commonRules_,CommitmentRules commitmentRules_,SignPolExtensions signPolExtensions_)
		{
			signingPeriod = signingPeriod_;
			commonRules = commonRules_;
			commitmentRules = commitmentRules_;
			signPolExtensions = signPolExtensions_;
		}

		/*constructor*/
		public SignatureValidationPolicy (SigningPeriod signingPeriod_,CommonRules commonRules_,CommitmentRules commitmentRules_)
		{
			signingPeriod = signingPeriod_;
			commonRules = commonRules_;
			commitmentRules = commitmentRules_;
		}

		public void Init()
		{
			signingPeriod = null;
			commonRules = null;
			commitmentRules = null;
			signPolExtensions = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Fields are reset before matching, so that an optional part that is absent ends up
			// null rather than keeping an older value.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, seqLen);
			IntHolder val_ = new IntHolder ();
  
			// Class 0, form 32, id 16 is a universal constructed SEQUENCE. The same test repeats
			// below because each part is recognized by its order, not by a distinct tag.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				signingPeriod = new SigningPeriod ();
				signingPeriod.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				commonRules = new CommonRules ();
				commonRules.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				commitmentRules = new CommitmentRules ();
				commitmentRules.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			// There is no else branch here: a missing extensions block is allowed and leaves the
			// field null, as set by Init.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 32, (System.Int16) 16, val_, false))             
			{
				signPolExtensions = new SignPolExtensions ();
				signPolExtensions.Decode (buffer, true, val_.mValue);
			}
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int encLen;

			if (signPolExtensions != null) 
			{
				encLen = signPolExtensions.Encode (buffer, true);
				encodedLength += encLen;
			}

			// commitmentRules, commonRules and signingPeriod must all be set before encoding,
			// since they are called without a null check.
			encLen = commitmentRules.Encode (buffer, true);
			encodedLength += encLen;

			encLen = commonRules.Encode (buffer, true);
			encodedLength += encLen;

			encLen = signingPeriod.Encode (buffer, true);
			encodedLength += encLen;
  
			// With explicit tagging, a header is added around the summed content. For example,
			// parts of 20, 40 and 30 bytes give 90; a length of 90 fits in one length octet, so
			// the result is 92.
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

			if (signingPeriod != null) 
			{
				signingPeriod.Print (_out, ja.jd.cZ(), _level + 1);
			}
			if (commonRules != null) 
			{
				commonRules.Print (_out, ja.jd.cz(), _level + 1);
			}
			if (commitmentRules != null) 
			{
				commitmentRules.Print (_out, ja.jd.DA(), _level + 1);
			}
			if (signPolExtensions != null) 
			{
				signPolExtensions.Print (_out, ja.jd.Cz(), _level + 1);
			}
			Indent (_out, _level);
			_out.WriteLine (ja.jd.b());
		}

	}

}
