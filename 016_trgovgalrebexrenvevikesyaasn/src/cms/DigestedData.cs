/*
 * Holds version, digest algorithm, encapsulated content and digest value in one BER SEQUENCE, all
 * four required. Decode reads them strictly in that order and throws Asn1MissingRequiredException
 * at the first absent field. It then consumes an end-of-contents tag when its own tag was matched
 * with length -9999. Encode writes the fields in reverse order into the buffer, so each must be
 * non-null. Print writes only the fields that are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class DigestedData : Asn1Type
	{
		static DigestedData()
		{
			Asn1Type.SetKey2(_cmsValues._rtkey);
		}

		public CMSVersion version;
		public AlgorithmIdentifier digestAlgorithm;
		public EncapsulatedContentInfo encapContentInfo;
		public Asn1OctetString digest;

		public DigestedData() { Init(); }
		public DigestedData(CMSVersion version_, AlgorithmIdentifier digestAlgorithm_, EncapsulatedContentInfo encapContentInfo_, Asn1OctetString digest_)
		{
			version = version_;
			digestAlgorithm = digestAlgorithm_;
			encapContentInfo = encapContentInfo_;
			digest = digest_;
		}
		/// <summary>
		/// Builds the CMSVersion and Asn1OctetString wrappers from plain values; for example, a
		/// version_ of 0 becomes a CMSVersion holding 0.
		/// </summary>
		public DigestedData(long version_, AlgorithmIdentifier digestAlgorithm_, EncapsulatedContentInfo encapContentInfo_, byte[] digest_)
		{
			version = new CMSVersion(version_);
			digestAlgorithm = digestAlgorithm_;
			encapContentInfo = encapContentInfo_;
			digest = new Asn1OctetString(digest_);
		}

		public void Init()
		{
			version = null;
			digestAlgorithm = null;
			encapContentInfo = null;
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

			// Every field is cleared first, so after a throw the fields decoded so far are set and
			// the later ones are null, with nothing left over from an earlier decode.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implTag);
			IntHolder length = new IntHolder();

			// Tag 2, universal primitive INTEGER, carries the version and must come first.
			if (context.MatchElemTag((short)0, (short)0x00, 2, length, false))
			{
				version = new CMSVersion();
				version.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// digestAlgorithm and encapContentInfo both begin with the universal SEQUENCE tag, so
			// only their position tells them apart.
			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false)) //explicit or implicit
			{
				digestAlgorithm = new AlgorithmIdentifier();
				digestAlgorithm.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false)) //explicit or implicit
			{
				encapContentInfo = new EncapsulatedContentInfo();
				encapContentInfo.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// The digest is the last OCTET STRING read. This method does not read anything that
			// follows it inside the SEQUENCE.
			if (context.MatchElemTag((short)0, (short)0x00, 4, length, false))
			{
				digest = new Asn1OctetString();
				digest.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// The end-of-contents marker is consumed only when this method matched the outer tag
			// itself; with implicit tagging the caller handles it.
			if ((explicitTagging) && (implTag == -9999))
			{
				MatchTag(buffer, Asn1Tag.EOC);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			// Fields are written back to front, digest first and version last, so version leads
			// the encoded SEQUENCE. The returned total covers the contents, plus the header when
			// explicitTagging is set.
			codeLength = digest.Encode(buffer, true);
			totalLength += codeLength;

			codeLength = encapContentInfo.Encode(buffer, true);
			totalLength += codeLength;

			codeLength = digestAlgorithm.Encode(buffer, true);
			totalLength += codeLength;

			codeLength = version.Encode(buffer, true);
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

			if (version != null)
			{
				version.Print(_out, ja.jd.bc(), _level + 1);
			}

			if (digestAlgorithm != null)
			{
				digestAlgorithm.Print(_out, ja.jd.fk(), _level + 1);
			}

			if (encapContentInfo != null)
			{
				encapContentInfo.Print(_out, ja.jd.fp(), _level + 1);
			}

			if (digest != null)
			{
				digest.Print(_out, ja.jd.GC(), _level + 1);
			}

			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
