/*
 * Holds the header's generalInfo list: a SEQUENCE of InfoTypeAndValue elements, optionally wrapped
 * in the explicit context tag [8] stored in _TAG. Decode and Encode both reject an empty list.
 * Print writes each element at the caller's level under an indexed name built from ja.jd strings.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	
	
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
	using Asn1Util = Com.Objsys.Asn1.Runtime.Asn1Util;
	
	public class PKIHeader_generalInfo:Asn1Type
	{
		public static readonly Asn1Tag _TAG;
		public InfoTypeAndValue[] elements;
		static PKIHeader_generalInfo()
		{
			_TAG = new Asn1Tag(128, 32, 8);
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}
		
		public PKIHeader_generalInfo()
		{
			this.elements = null;
		}
		
		public PKIHeader_generalInfo(int numRecords)
		{
			this.elements = new InfoTypeAndValue[numRecords];
		}
		
		public PKIHeader_generalInfo(InfoTypeAndValue[] elements_)
		{
			this.elements = elements_;
		}
		
		/// <summary>
		/// Needs elements to be set. Counts array slots, including any left null by the numRecords
		/// constructor.
		/// </summary>
		public int getLength()
		{
			return this.elements.Length;
		}
		
		
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			
			
			System.Int32 seqOfDataLength = (explicitTagging)?MatchTag(buffer, _TAG):implicitLength;
			// The inner SEQUENCE tag is always matched, and its content length is what bounds the
			// loop below.
			seqOfDataLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			
			System.Collections.ArrayList seqOfvalues = new System.Collections.ArrayList();
			
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, seqOfDataLength);
			
			InfoTypeAndValue seqOfinstance;
			System.Int32 size = 0;
			
			// Decodes one element after another until the SEQUENCE content is used up, then copies
			// them into elements in input order.
			while (!context.Expired())
			{
				seqOfinstance = new InfoTypeAndValue();
				seqOfinstance.Decode(buffer,true,size);
				seqOfvalues.Add(seqOfinstance);
			}
			
			elements = new InfoTypeAndValue[seqOfvalues.Count];
			System.Collections.ICollection templist = (System.Collections.ICollection) seqOfvalues;
			System.Object[] tempobjectarray = (System.Object[]) elements;
			Asn1Util.ToArray(templist, tempobjectarray);
			
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(),elements.Length);
			}
			

		}

		
		
		public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			
			System.Int32 totalCount = 0;
			
			if (elements.Length < 1)
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1ConsVioException(ja.jd.h(),elements.Length);
			}
			
			System.Int32 dataCount;

			// Elements are written last to first, so they appear in array order in the output.
			for (System.Int32 i0 = elements.Length - 1; i0 >= 0; i0--)
			{
				dataCount = elements[i0].Encode(buffer, true);
				totalCount += dataCount;
			}
			
			
			// The inner SEQUENCE tag is always written. The [8] tag is added only with
			// explicitTagging, which PKIHeader.Encode passes.
			totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
			
			if (explicitTagging)
			{
				totalCount += buffer.EncodeTagAndLength(_TAG, totalCount);
			}
			
			return totalCount;
		}
		
		
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			
			if (elements != null)
			{
				for (System.Int32 i0 = 0; i0 < elements.Length; i0++)
				{
					var _loopVar = _varName + ja.jd.I() + i0.ToString() + ja.jd.i();
                    elements[i0].Print(_out, _loopVar, _level);
				}
			}
		}
	}
}
