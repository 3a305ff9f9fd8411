/*
 * Holds a list of ASN.1 INTEGER values and moves it to and from BER as a SEQUENCE OF INTEGER, with
 * a debug printer. Decode fills the elements array from the buffer. Encode writes the elements in
 * reverse so that they read in order. Print writes each element under an indexed name such as
 * name[0].
 */
using System.Collections;
using System.IO;

using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	public class NoticeReference_noticeNumbers : Asn1Type
	{
		public Asn1Integer[] elements;
		
		static NoticeReference_noticeNumbers()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		
		public NoticeReference_noticeNumbers()
		{
			elements = null;
		}
		
		public NoticeReference_noticeNumbers(int numRecords)
		{
			elements = new Asn1Integer[numRecords]; 
		}
		
		public NoticeReference_noticeNumbers(Asn1Integer[] elements_)
		{
			elements = elements_;
		}
		
		/// <summary>
		/// Reads elements.Length, so elements must be set first; the parameterless constructor
		/// leaves it null.
		/// </summary>
		public int getLength()
		{
			return (elements.Length); 
		}
		
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = (explicitTagging)?MatchTag(buffer, Asn1Tag.SEQUENCE):implicitLength;
			ArrayList vallist = new ArrayList();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, totalLength);
			
			// Each element carries its own INTEGER tag and is read until the context's length is
			// used up, so an empty sequence gives a zero-length array.
			while (!context.Expired())
			{
				Asn1Integer val = new Asn1Integer();
				val.Decode(buffer, true, 0);
				vallist.Add(val);
			}
			
			elements = new Asn1Integer[vallist.Count]; 
			Asn1Util.ToArray(vallist, elements);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			
			{
				int _size;
				
				// Walks backwards because the encode buffer takes content before its tag and
				// length, so the last element is written first: for three elements the order is 2,
				// 1, 0, and they come out as 0, 1, 2.
				for (int i = elements.Length - 1; i >= 0; i--)
				{
					_size = elements[i].Encode(buffer, true);
					encodedLength += _size;
				}
			}
			
			if (explicitTagging)
			{
				encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
			}
			
			return encodedLength;
		}

		public override void  Print(TextWriter _out, string _varName, int _level)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					string _curVar = _varName + "[" + i + "]"; 
					
					elements[i].Print(_out, _curVar, _level);
				}
			}
		}
	}
}
