/*
 * Holds the issuer name, issue time and optional number that identify one CRL, and maps them to a
 * BER SEQUENCE. Decode reads the issuer, then a UTC time, then an optional INTEGER, in that fixed
 * order, and throws when either of the first two is missing. Encode writes the same fields back to
 * front so they come out in order, skipping the number when it is null. Print writes only the
 * fields that are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class CrlIdentifier : Asn1Type
	{
		static CrlIdentifier()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public Name crlissuer;
		public Asn1UTCTime crlIssuedTime;
		public Asn1BigInteger crlNumber;

		public CrlIdentifier() { Init(); }
		public CrlIdentifier(Name crlissuer_, Asn1UTCTime crlIssuedTime_, Asn1BigInteger crlNumber_)
		{
			crlissuer = crlissuer_;
			crlIssuedTime = crlIssuedTime_;
			crlNumber = crlNumber_;
		}

		/// <summary>
		/// The two-argument constructors leave crlNumber null, which Encode treats as the absent
		/// optional field.
		/// </summary>
		public CrlIdentifier(Name crlissuer_, Asn1UTCTime crlIssuedTime_)
		{
			crlissuer = crlissuer_;
			crlIssuedTime = crlIssuedTime_;
		}

		/// <summary>
		/// The string forms build the Asn1UTCTime from the given text instead of taking a prepared
		/// object.
		/// </summary>
		public CrlIdentifier(Name crlissuer_, string crlIssuedTime_, Asn1BigInteger crlNumber_)
		{
			crlissuer = crlissuer_;
			crlIssuedTime = new Asn1UTCTime(crlIssuedTime_);
			crlNumber = crlNumber_;
		}

		public CrlIdentifier(Name crlissuer_, string crlIssuedTime_)
		{
			crlissuer = crlissuer_;
			crlIssuedTime = new Asn1UTCTime(crlIssuedTime_);
		}

		public void Init()
		{
			crlissuer = null;
			crlIssuedTime = null;
			crlNumber = null;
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

			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, implTag);
			IntHolder length = new IntHolder();

			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false))
			{
				crlissuer = new Name();
				crlissuer.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Tag 23 is universal primitive UTCTime; the issue time must directly follow the
			// issuer or decoding throws.
			if (context.MatchElemTag((short)0, (short)0x00, 23, length, false))
			{
				crlIssuedTime = new Asn1UTCTime(true);
				crlIssuedTime.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Tag 2 is universal INTEGER. If it does not match, crlNumber stays null instead of
			// throwing, so a SEQUENCE holding only issuer and time decodes without error.
			if (context.MatchElemTag((short)0, (short)0x00, 2, length, false))
			{
				crlNumber = new Asn1BigInteger();
				crlNumber.Decode(buffer, true, length.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			// Each header is added after its contents and fields are written last-to-first, so the
			// buffer grows toward the front and crlissuer ends up first. crlIssuedTime and
			// crlissuer must be non-null; only crlNumber may be skipped.
			if (crlNumber != null)
			{
				codeLength = crlNumber.Encode(buffer, true);
				totalLength += codeLength;
			}

			codeLength = crlIssuedTime.Encode(buffer, true);
			totalLength += codeLength;

			codeLength = crlissuer.Encode(buffer, true);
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
			if (crlissuer != null)
			{
				crlissuer.Print(_out, ja.jd.fY(), _level + 1);
			}
			if (crlIssuedTime != null)
			{
				crlIssuedTime.Print(_out, ja.jd.fy(), _level + 1);
			}
			if (crlNumber != null)
			{
				crlNumber.Print(_out, ja.jd.fZ(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
