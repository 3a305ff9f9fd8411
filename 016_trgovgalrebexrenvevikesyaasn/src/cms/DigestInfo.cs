/*
 * Pairs a digest algorithm identifier with the digest bytes in a BER SEQUENCE. Decode requires an
 * AlgorithmIdentifier SEQUENCE followed by an OCTET STRING and throws Asn1MissingRequiredException
 * if either is absent. It also consumes a closing end-of-contents tag when its own tag was matched
 * with length -9999. Encode writes the digest and then the algorithm, so the algorithm comes first
 * in the output; both fields must be non-null.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class DigestInfo : Asn1Type
	{
		static DigestInfo()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public AlgorithmIdentifier digestAlgorithm;
		public Asn1OctetString digest;

		public DigestInfo() { Init(); }
		public DigestInfo(AlgorithmIdentifier digestAlgorithm_, Asn1OctetString digest_)
		{
			digestAlgorithm = digestAlgorithm_;
			digest = digest_;
		}
		/// <summary>
		/// Wraps the raw bytes in an Asn1OctetString so callers need not build one.
		/// </summary>
		public DigestInfo(AlgorithmIdentifier digestAlgorithm_, byte[] digest_)
		{
			digestAlgorithm = digestAlgorithm_;
			digest = new Asn1OctetString(digest_);
		}

		public void Init()
		{
			digestAlgorithm = null;
			digest = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag;
			if (explicitTagging)
			{
				implTag = MatchTag(buffer, Asn1Tag.SEQUENCE);
			}
			else
			{
				implTag = implicitLength;
			}

			// Clearing both fields first means a failed decode leaves no values from an earlier
			// decode.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implTag);
			IntHolder length = new IntHolder();

			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false)) //explicit or implicit
			{
				digestAlgorithm = new AlgorithmIdentifier();
				digestAlgorithm.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Tag 4 is universal primitive OCTET STRING and must directly follow the algorithm.
			if (context.MatchElemTag((short)0, (short)0x00, 4, length, false))
			{
				digest = new Asn1OctetString();
				digest.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Only a value that matched its own outer tag consumes the end-of-contents marker;
			// with implicit tagging that step is left to the caller.
			if ((explicitTagging) && (implTag == -9999))
			{
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			codeLength = digest.Encode(buffer, true);
			totalLength += codeLength;

			codeLength = digestAlgorithm.Encode(buffer, true);
			totalLength += codeLength;

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
			if (digestAlgorithm != null)
			{
				digestAlgorithm.Print(_out, ja.jd.fk(), _level + 1);
			}
			if (digest != null)
			{
				digest.Print(_out, ja.jd.GC(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
