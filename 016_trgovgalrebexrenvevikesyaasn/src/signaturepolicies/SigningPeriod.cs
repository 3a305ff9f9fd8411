/*
 * Represents a signing time window as a required notBefore and an optional notAfter, both
 * GeneralizedTime, and converts it to and from a BER SEQUENCE. Decode throws if notBefore is
 * missing and leaves notAfter null when the sequence ends after it. Encode writes notAfter first,
 * when it is set, because the buffer grows from the end. Constructors accept either runtime time
 * objects or strings that are handed to Asn1GeneralizedTime.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*element SigningPeriod*/
	using System;
	using Com.Objsys.Asn1.Runtime;
	using System.IO;

	public class SigningPeriod : Asn1Type
	{

		public Asn1GeneralizedTime notBefore;

		public Asn1GeneralizedTime notAfter;

		static SigningPeriod() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SigningPeriod ()
		{
			Init ();
		}

		/*constructor*/
		public SigningPeriod (Asn1GeneralizedTime notBefore_,Asn1GeneralizedTime notAfter_)
		{
			notBefore = notBefore_;
			notAfter = notAfter_;
		}

		/*constructor*/
		public SigningPeriod (Asn1GeneralizedTime notBefore_)
		{
			notBefore = notBefore_;
		}

		/*constructor*/
		public SigningPeriod (string notBefore_,string notAfter_)
		{
			notBefore = new Asn1GeneralizedTime(notBefore_);
			notAfter = new Asn1GeneralizedTime(notAfter_);
		}

		/*constructor*/
		public SigningPeriod (string notBefore_)
		{
			notBefore = new Asn1GeneralizedTime(notBefore_);
		}

		public void Init()
		{
			notBefore = null;
			notAfter = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, seqLen);
			IntHolder val_ = new IntHolder ();
  
			// Universal primitive tag 24 is GeneralizedTime. Both bounds carry it, so notAfter is
			// recognized only by coming second.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 0, (System.Int16) 24, val_, false))             
			{
				notBefore = new Asn1GeneralizedTime (true);
				notBefore.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			// There is no else branch here, so a sequence holding only notBefore is accepted.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 0, (System.Int16) 24, val_, false))             
			{
				notAfter = new Asn1GeneralizedTime (true);
				notAfter.Decode (buffer, true, val_.mValue);
			}
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int encLen;

			if (notAfter != null) 
			{
				encLen = notAfter.Encode (buffer, true);
				encodedLength += encLen;
			}

			// notBefore must be set before encoding. For example, a 17-byte notBefore alone, with
			// explicit tagging, gives 19.
			encLen = notBefore.Encode (buffer, true);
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

			if (notBefore != null) 
			{
				notBefore.Print (_out, ja.jd.bn(), _level + 1);
			}
			if (notAfter != null) 
			{
				notAfter.Print (_out, ja.jd.bO(), _level + 1);
			}
		
			Indent (_out, _level);
			_out.WriteLine (ja.jd.b());
		}
	}

}
