/*
 * Groups optional references to CRLs, OCSP responses and other revocation data inside one BER
 * SEQUENCE, each under a constructed context tag [0], [1] or [2]. Decode looks for each tag in
 * that order. After decoding a present field, it checks that the field's bytes exactly fill the
 * tagged length. Encode writes the present fields back to front, each wrapped in its context tag.
 * Any or all fields may be null; with all three null, the result is an empty SEQUENCE.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	public class CrlOcspRef : Asn1Type
	{
		static CrlOcspRef()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public CRLListID crlids;
		public OcspListID ocspids;
		public OtherRevRefs otherRev;

		public CrlOcspRef() { Init(); }
		public CrlOcspRef(CRLListID crlids_, OcspListID ocspids_, OtherRevRefs otherRev_)
		{
			crlids = crlids_;
			ocspids = ocspids_;
			otherRev = otherRev_;
		}

		public void Init()
		{
			crlids = null;
			ocspids = null;
			otherRev = null;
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

			// Class 0x80 with form 0x20 is a constructed context-specific tag, here [0]. The inner
			// Decode is called with explicitTagging true, so the CRLListID's own SEQUENCE tag sits
			// inside the [0] wrapper.
			if (context.MatchElemTag((short)0x80, (short)0x20, 0, length, true))
			{
				int before = buffer.ByteCount;
				//decode
				crlids = new CRLListID();
				crlids.Decode(buffer, true, length.mValue);

				// The change in ByteCount is what the inner value consumed, and it must equal the
				// wrapper's length. For example, a [0] of length 40 whose content decodes in 38
				// bytes throws. A length of -9999 skips the check.
				int dif = buffer.ByteCount - before;
				if ((dif != length.mValue) && (length.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}

			// Tag [1] carries the OCSP list and tag [2] below carries the other references; a
			// missing tag leaves that field null.
			if (context.MatchElemTag((short)0x80, (short)0x20, 1, length, true))
			{
				int before = buffer.ByteCount;
				//decode
				ocspids = new OcspListID();
				ocspids.Decode(buffer, true, length.mValue);

				int dif = buffer.ByteCount - before;
				if ((dif != length.mValue) && (length.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}

			if (context.MatchElemTag((short)0x80, (short)0x20, 2, length, true))
			{
				int before = buffer.ByteCount;
				//decode
				otherRev = new OtherRevRefs();
				otherRev.Decode(buffer, true, length.mValue);

				int dif = buffer.ByteCount - before;
				if ((dif != length.mValue) && (length.mValue != -9999))
				{
					throw new Asn1InvalidLengthException();
				}
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			if (otherRev != null)
			{
				codeLength = otherRev.Encode(buffer, true);
				// The context tag and length are added around the value just written, so
				// codeLength covers both before it joins the outer total.
				codeLength += buffer.EncodeTagAndLength((short)0x80, (short)0x20, 2, codeLength);
				totalLength += codeLength;
			}

			if (ocspids != null)
			{
				codeLength = ocspids.Encode(buffer, true);
				codeLength += buffer.EncodeTagAndLength((short)0x80, (short)0x20, 1, codeLength);
				totalLength += codeLength;
			}

			if (crlids != null)
			{
				codeLength = crlids.Encode(buffer, true);
				codeLength += buffer.EncodeTagAndLength((short)0x80, (short)0x20, 0, codeLength);
				totalLength += codeLength;
			}

			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
			if (crlids != null)
			{
				crlids.Print(_out, ja.jd.GA(), _level + 1);
			}
			if (ocspids != null)
			{
				ocspids.Print(_out, ja.jd.Ga(), _level + 1);
			}
			if (otherRev != null)
			{
				otherRev.Print(_out, ja.jd.GB(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
