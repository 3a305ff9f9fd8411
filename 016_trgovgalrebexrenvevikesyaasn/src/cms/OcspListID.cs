/*
 * Wraps a single required SEQUENCE OF OCSP response identifiers in an outer SEQUENCE. Decode
 * clears the field, then demands a universal constructed SEQUENCE tag and hands its length to
 * _SeqOfOcspResponsesID. Encode reverses this and adds the outer SEQUENCE tag when explicitTagging
 * is set.
 */
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class OcspListID : Asn1Type
	{
		public _SeqOfOcspResponsesID ocspResponses;
		
		static OcspListID()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public OcspListID()
		{
			Init();
		}
		
		public OcspListID(_SeqOfOcspResponsesID ocspResponses_)
		{
			ocspResponses = ocspResponses_;
		}

		public void  Init()
		{
			ocspResponses = null;
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			Init();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			IntHolder lenHolder = new IntHolder();

			// Without this inner SEQUENCE tag the list counts as absent, which is an error because
			// the field is required.
			if (context.MatchElemTag((short) 0, (short) 32, (int) 16, lenHolder, false))
			{
				ocspResponses = new _SeqOfOcspResponsesID();
				ocspResponses.Decode(buffer, true, lenHolder.mValue);
			}
			else
			{
				throw new Asn1MissingRequiredException(buffer);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int _bytes = 0;
			int encodedLength = 0;
			
			// ocspResponses must be set; a null field fails here.
			_bytes = ocspResponses.Encode(buffer, true);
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
			
			if (ocspResponses != null)
			{
				ocspResponses.Print(_out, "ocspResponses", _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
