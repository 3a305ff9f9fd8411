/*
 * Wraps one required SEQUENCE OF CrlValidatedID in an outer BER SEQUENCE. Decode clears the field
 * and then reads the inner list. Encode writes the list and then its header. Print writes an
 * indented tree.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	using System.IO;
	using Com.Objsys.Asn1.Runtime;

	public class CRLListID : Asn1Type
	{
		static CRLListID()
		{
			Asn1Type.SetKey2(_etsi101733Values._rtkey);
		}

		public _SeqOfCrlValidatedID crls;

		public CRLListID() { Init(); }
		public CRLListID(_SeqOfCrlValidatedID crls_)
		{
			crls = crls_;
		}

		public void Init()
		{
			crls = null;
		}

		/// <summary>
		/// With explicitTagging the outer SEQUENCE tag is matched here and its length bounds the
		/// context; otherwise the caller has already consumed the tag and passes that length in as
		/// implicitLength.
		/// </summary>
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

			// Class 0, form 0x20, id 16 is the universal constructed SEQUENCE tag; if it is
			// absent, the required list is missing and decoding throws.
			if (context.MatchElemTag((short)0, (short)0x20, 16, length, false))
			{
				crls = new _SeqOfCrlValidatedID();
				crls.Decode(buffer, true, length.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int codeLength;

			// crls must be non-null here. The content length it returns is what the SEQUENCE
			// header below measures.
			codeLength = crls.Encode(buffer, true);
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
			if (crls != null)
			{
				crls.Print(_out, ja.jd.fz(), _level + 1);
			}
			Indent(_out, _level); _out.WriteLine(ja.jd.b());
		}
	}
}
