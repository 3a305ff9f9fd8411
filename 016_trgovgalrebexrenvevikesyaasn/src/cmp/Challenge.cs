/*
 * Carries an optional algorithm identifier and two required octet strings, witness then challenge,
 * with BER conversion and printing. Decode resets all fields and reads owf only when the first
 * element is a SEQUENCE. It then requires two OCTET STRINGs in order. Encode writes challenge,
 * witness, then owf because the buffer fills from the back, so the output reads owf, witness,
 * challenge.
 */
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class Challenge : Asn1Type
	{
		static Challenge()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public AlgorithmIdentifier owf;
		public Asn1OctetString witness;
		public Asn1OctetString challenge;

		public Challenge()
		{
			Init();
		}

		public Challenge(AlgorithmIdentifier owf_,
			   Asn1OctetString witness_,
			   Asn1OctetString challenge_)
		{
			owf = owf_;
			witness = witness_;
			challenge = challenge_;

		}

		/// <summary>
		/// Omits owf, which stays null and is skipped by Encode and Print.
		/// </summary>
		public Challenge(Asn1OctetString witness_,
			   Asn1OctetString challenge_)
		{
			witness = witness_;
			challenge = challenge_;
		}

		public Challenge(AlgorithmIdentifier owf_,
			   byte[] witness_,
			   byte[] challenge_)
		{
			owf = owf_;
			witness = new Asn1OctetString(witness_);
			challenge = new Asn1OctetString(challenge_);

		}

		public Challenge(byte[] witness_,
			   byte[] challenge_)
		{
			witness = new Asn1OctetString(witness_);
			challenge = new Asn1OctetString(challenge_);
		}

		public void Init()
		{
			owf = null;
			witness = null;
			challenge = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			// Optional: a leading constructed SEQUENCE tag (32, 16) is taken as owf; otherwise the
			// same element is tried as witness.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				owf = new AlgorithmIdentifier();
				owf.Decode(buffer, true, lenHolder.mValue);
			}

			if (context.MatchElemTag((short)(0), 0, 4, lenHolder, false))
			{
				witness = new Asn1OctetString();
				witness.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// The second OCTET STRING is challenge; both share tag 4, so only their order tells
			// them apart.
			if (context.MatchElemTag((short)(0), 0, 4, lenHolder, false))
			{
				challenge = new Asn1OctetString();
				challenge.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int encodedLength;

			// challenge and witness are not null-checked and must be set before Encode.
			encodedLength = challenge.Encode(buffer, true);
			totalLength += encodedLength;

			encodedLength = witness.Encode(buffer, true);
			totalLength += encodedLength;

			if (owf != null) {
				encodedLength = owf.Encode(buffer, true);
				totalLength += encodedLength;
			}


			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			// The total of all member encodings plus the optional outer header, which is the
			// number of bytes added to the buffer.
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " : {");

			if (owf != null)
			{
				owf.Print(_out, "owf", _level + 1);
			}

			if (witness != null)
			{
				witness.Print(_out, "witness", _level + 1);
			}

			if (challenge != null)
			{
				challenge.Print(_out, "challenge", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
