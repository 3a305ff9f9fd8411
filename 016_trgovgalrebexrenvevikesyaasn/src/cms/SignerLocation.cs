/*
 * Holds a BER SEQUENCE of three optional fields: country name, locality name and postal address.
 * Each field is wrapped in an explicit constructed context tag [0], [1] or [2]. Decode fills
 * whichever tags appear, in that order, and leaves the others null. Encode writes the non-null
 * fields from [2] back to [0], and Print lists them. The static constructor passes
 * _etsi101733Values._rtkey, unlike the other types here, which pass _cmsValues._rtkey.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	using DirectoryString = tr.gov.galrebex.renvevik.esya.asn.x509.DirectoryString;

	public class SignerLocation : Asn1Type
	{
		public DirectoryString countryName;

		public DirectoryString localityName;

		public PostalAddress postalAdddress;

		public SignerLocation()
		{
			Init();
		}


		public SignerLocation(DirectoryString countryName_, DirectoryString localityName_, PostalAddress postalAdddress_)
		{
			countryName = countryName_;
			localityName = localityName_;
			postalAdddress = postalAdddress_;
		}


		public void Init()
		{
			countryName = null;
			localityName = null;
			postalAdddress = null;
		}


		static SignerLocation()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqOflen = explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			// Init runs after the outer tag is handled, so any field missing from the input stays
			// null.
			Init();


			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqOflen);
			IntHolder elemLen = new IntHolder();

			// After the [n] wrapper is matched, the inner value decodes with explicit tagging and
			// reads its own tag. The bytes it consumes must equal the wrapper length unless that
			// length is -9999. For example, a [0] of length 4 must enclose a string whose tag,
			// length and content total exactly 4 bytes.
			if (context.MatchElemTag((short) 128, (short) 32, 0, elemLen, true))
			{
				int itemCounter = buffer.ByteCount;
				countryName = new DirectoryString();
				((Asn1Type) countryName).Decode(buffer, true, elemLen.mValue);
				if (buffer.ByteCount - itemCounter != elemLen.mValue && elemLen.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}

			// The locality wrapper [1] is checked the same way as the country wrapper.
			if (context.MatchElemTag((short) 128, (short) 32, 1, elemLen, true))
			{
				int itemCounter = buffer.ByteCount;
				localityName = new DirectoryString();
				((Asn1Type) localityName).Decode(buffer, true, elemLen.mValue);
				if (buffer.ByteCount - itemCounter != elemLen.mValue && elemLen.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}

			// The postal address wrapper [2] is checked the same way.
			if (context.MatchElemTag((short) 128, (short) 32, 2, elemLen, true))
			{
				int itemCounter = buffer.ByteCount;
				postalAdddress = new PostalAddress();
				postalAdddress.Decode(buffer, true, elemLen.mValue);
				if (buffer.ByteCount - itemCounter != elemLen.mValue && elemLen.mValue != - 9999)
				{
					throw new Asn1InvalidLengthException();
				}
			}
		}  // decode


		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int seqOfLen = 0;
			int sublen;
			if (postalAdddress != null)
			{
						
				sublen = postalAdddress.Encode(buffer, true);
				// The inner value already carries its own tag, so the context header wraps the
				// whole inner encoding. For example, a 6-byte inner encoding plus a 2-byte [2]
				// header gives a sublen of 8.
				sublen += buffer.EncodeTagAndLength((short) 128, (short) 32, 2, sublen);
				seqOfLen += sublen;
			}

			if (localityName != null)
			{
						
				sublen = ((Asn1Type) localityName).Encode(buffer, true);
				sublen += buffer.EncodeTagAndLength((short) 128, (short) 32, 1, sublen);
				seqOfLen += sublen;
			}

			if (countryName != null)
			{
						
				sublen = ((Asn1Type) countryName).Encode(buffer, true);
				sublen += buffer.EncodeTagAndLength((short) 128, (short) 32, 0, sublen);
				seqOfLen += sublen;
			}

			// Without explicit tagging, only the field encodings are counted, and the caller
			// writes the outer tag.
			if (explicitTagging)
			{
				seqOfLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, seqOfLen);
			}

			return seqOfLen;
		}
		// encode



		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");

			if (countryName != null)
			{
				((Asn1Type) countryName).Print(_out, ja.jd.gN(), _level + 1);
			}
			if (localityName != null)
			{
				((Asn1Type) localityName).Print(_out, ja.jd.gn(), _level + 1);
			}
			if (postalAdddress != null)
			{
				postalAdddress.Print(_out, ja.jd.gO(), _level + 1);
			}

			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}

}
