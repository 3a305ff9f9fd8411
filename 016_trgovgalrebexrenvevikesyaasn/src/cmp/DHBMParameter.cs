/*
 * Pairs two required algorithm identifiers, owf and mac, and converts them to and from a BER
 * SEQUENCE. Decode requires both in order and throws Asn1MissingRequiredException if either is
 * missing. Encode writes mac before owf because the buffer is built back to front.
 */
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{


	public class DHBMParameter : Asn1Type
	{
		static DHBMParameter()
		{
			SetKey2(_cmpValues._rtkey);
		}

		public AlgorithmIdentifier owf;
		public AlgorithmIdentifier mac;

		public DHBMParameter()
		{
			Init();
		}

		public DHBMParameter(AlgorithmIdentifier owf_,
			   AlgorithmIdentifier mac_)
		{
			owf = owf_;
			mac = mac_;
		}

		public void Init()
		{
			owf = null;
			mac = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

			// Clears both fields first so that values from a previous decode are not kept.
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				owf = new AlgorithmIdentifier();
				owf.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);

			// Both members use the same SEQUENCE tag, so the first is owf and the second is mac
			// purely by position.
			if (context.MatchElemTag((short)(0), 32, 16, lenHolder, false))
			{
				mac = new AlgorithmIdentifier();
				mac.Decode(buffer, true, lenHolder.mValue);
			}
			else
				throw new Asn1MissingRequiredException(buffer);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int encodedLength;

			// Both fields must be non-null; neither is checked before Encode is called on it.
			encodedLength = mac.Encode(buffer, true);
			totalLength += encodedLength;

			encodedLength = owf.Encode(buffer, true);
			totalLength += encodedLength;


			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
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

			if (mac != null)
			{
				mac.Print(_out, "mac", _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
