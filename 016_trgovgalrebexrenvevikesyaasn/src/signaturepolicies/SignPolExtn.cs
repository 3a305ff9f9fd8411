/*
 * Models one signature policy extension as an OBJECT IDENTIFIER followed by an OCTET STRING value
 * and converts it to and from a BER SEQUENCE. Decode requires both parts in that order and throws
 * Asn1MissingRequiredException if either tag is absent. Encode writes the value before the
 * identifier, because the buffer grows backwards. Print writes a header line, each non-null part
 * one level deeper, then a closing line.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*element SignPolExtn*/
	using System;
	using Com.Objsys.Asn1.Runtime;
	using System.IO;

	public class SignPolExtn : Asn1Type
	{

		public Asn1ObjectIdentifier extnID;

		public Asn1OctetString extnValue;

		static SignPolExtn() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SignPolExtn ()
		{
			Init ();
		}

		/*constructor*/
		public SignPolExtn (Asn1ObjectIdentifier extnID_,Asn1OctetString extnValue_)
		{
			extnID = extnID_;
			extnValue = extnValue_;
		}

		/*constructor*/
		public SignPolExtn (int[] extnID_,byte[] extnValue_)
		{
			extnID = new Asn1ObjectIdentifier(extnID_);
			extnValue = new Asn1OctetString(extnValue_);
		}

		public void Init()
		{
			extnID = null;
			extnValue = null;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Both fields are cleared first, so that a reused instance carries nothing over from
			// an earlier decode.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, seqLen);
			IntHolder val_ = new IntHolder ();
  
			// Universal class, primitive form, tag 6 is OBJECT IDENTIFIER. The next match looks
			// for tag 4, which is OCTET STRING.
			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 0, (System.Int16) 6, val_, false))             
			{
				extnID = new Asn1ObjectIdentifier ();
				extnID.Decode (buffer, true, val_.mValue);
			}
			else 
			{
				throw new Asn1MissingRequiredException (buffer);
			}

			if (context.MatchElemTag ((System.Int16) 0, (System.Int16) 0, (System.Int16) 4, val_, false))             
			{
				extnValue = new Asn1OctetString ();
				extnValue.Decode (buffer, true, val_.mValue);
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

			// Both fields must be non-null here, since they are called without a check. For
			// example, a 5-byte ID and a 10-byte value give 15, or 17 once the SEQUENCE header is
			// added.
			encLen = extnValue.Encode (buffer, true);
			encodedLength += encLen;

			encLen = extnID.Encode (buffer, true);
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

			if (extnID != null) 
			{
				extnID.Print (_out, ja.jd.aR(), _level + 1);
			}
			if (extnValue != null) 
			{
				extnValue.Print (_out, ja.jd.aS(), _level + 1);
			}
			Indent (_out, _level);
			_out.WriteLine (ja.jd.b());
		}

	}

}
