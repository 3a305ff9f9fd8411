/*
 * Holds an algorithm identifier and a public key bit string as a required two-field SEQUENCE.
 * Decode reads them strictly in that order and throws Asn1MissingRequiredException if either tag
 * is not found where expected. Encode writes publicKey, then algorithm, because the buffer fills
 * back to front, so they come out in decode order.
 */
using System.IO;

using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OriginatorPublicKey : Asn1Type
	{
		public AlgorithmIdentifier algorithm;
		public Asn1BitString publicKey;
		
		static OriginatorPublicKey()
		{
			SetKey2(_cmsValues._rtkey);
		}
		
		public OriginatorPublicKey()
		{
			Init();
		}
		
		public OriginatorPublicKey(AlgorithmIdentifier algorithm_, Asn1BitString publicKey_)
		{
			algorithm = algorithm_;
			publicKey = publicKey_;
		}

		public void  Init()
		{
			algorithm = null;
			publicKey = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();
			
			if (context.MatchElemTag((short) 0, (short) 32, (int) 16, lenHolder, false))
			{
				algorithm = new AlgorithmIdentifier();
				algorithm.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Matches the universal BIT STRING tag (3) directly after the algorithm; no other
			// field may come between them.
			if (context.MatchElemTag((short) 0, (short) 0, (int) 3, lenHolder, false))
			{
				publicKey = new Asn1BitString();
				publicKey.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Reads the end-of-contents tag when the outer SEQUENCE used the -9999 length marker.
			// When reached through OriginatorIdentifierOrKey, explicitTagging is false, and that
			// caller reads the end marker itself.
			if (explicitTagging && totalLength == - 9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			// Both fields must be non-null.
			_bytes = publicKey.Encode(buffer, true);
			encodedLength += _bytes;
			
			_bytes = algorithm.Encode(buffer, true);
			encodedLength += _bytes;
			
			if (explicitTagging)
			{
				encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			
			if (algorithm != null)
			{
				algorithm.Print(_out, "algorithm", _level + 1);
			}
			
			if (publicKey != null)
			{
				publicKey.Print(_out, "publicKey", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
