/*
 * Pairs a required CRL hash with an optional CrlIdentifier in a BER SEQUENCE. Decode accepts the
 * hash only if the next tag is an OCTET STRING or a SEQUENCE, then reads an identifier if another
 * SEQUENCE follows. Encode writes the identifier, when set, before the hash, so the hash comes
 * first in the output. crlHash must be non-null for Encode.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	public class CrlValidatedID : Asn1Type
	{
		static CrlValidatedID()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public OtherHash crlHash;
		public CrlIdentifier crlIdentifier;

		public CrlValidatedID() { Init(); }
		public CrlValidatedID(OtherHash crlHash_, CrlIdentifier crlIdentifier_)
		{
			crlHash = crlHash_;
			crlIdentifier = crlIdentifier_;
		}

		/// <summary>
		/// Leaves crlIdentifier null, which is the absent optional field for Encode and Print.
		/// </summary>
		public CrlValidatedID(OtherHash crlHash_)
		{
			crlHash = crlHash_;
		}

		public void Init()
		{
			crlHash = null;
			crlIdentifier = null;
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

			// The tag is peeked rather than matched because the hash may start with either of two
			// tags, and OtherHash.Decode consumes the tag itself. The accepted tags are universal
			// primitive 4 (OCTET STRING) and universal constructed 16 (SEQUENCE). Any other tag,
			// or an empty SEQUENCE, counts as a missing required field.
			if (!context.Expired())
			{
				Asn1Tag tag = buffer.PeekTag();
				if (tag.Equals((short)0x00, (short)0x00, 4) || tag.Equals((short)0x00, (short)0x20, 16)) //explicit or implicit
				{
					crlHash = new OtherHash();
					crlHash.Decode(buffer, true, length.mValue);
				}
				else
				{
					throw new Asn1MissingRequiredException(buffer);
				}
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}

			// Only a following SEQUENCE tag is taken as the identifier; otherwise crlIdentifier
			// stays null.
			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false))
			{
				crlIdentifier = new CrlIdentifier();
				crlIdentifier.Decode(buffer, true, length.mValue);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			if (crlIdentifier != null)
			{
				codeLength = crlIdentifier.Encode(buffer, true);
				totalLength += codeLength;
			}

			codeLength = crlHash.Encode(buffer, true);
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
			if (crlHash != null)
			{
				crlHash.Print(_out, ja.jd.ev(), _level + 1);
			}
			if (crlIdentifier != null)
			{
				crlIdentifier.Print(_out, ja.jd.Gb(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
