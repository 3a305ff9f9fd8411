/*
 * Holds a list of PKIMessage values as a BER SEQUENCE OF with at least one element. Decode
 * collects messages until the sequence content is used up and copies them into elements in input
 * order. Encode writes them last to first so they appear in array order, and adds the SEQUENCE tag
 * only with explicitTagging. Print lists each message at the caller's level under an indexed name.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	
	
	using Asn1Type = Com.Objsys.Asn1.Runtime.Asn1Type;
	using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
	using Asn1Util = Com.Objsys.Asn1.Runtime.Asn1Util;
	
	public class PKIMessages:Asn1Type
	{
		public PKIMessage[] elements;
		static PKIMessages()
		{
			Asn1Type.SetKey2(_cmpValues._rtkey);
		}
		
		public PKIMessages()
		{
			this.elements = null;
		}
		
		public PKIMessages(int numRecords)
		{
			this.elements = new PKIMessage[numRecords];
		}
		
		public PKIMessages(PKIMessage[] elements_)
		{
			this.elements = elements_;
		}
		
		/// <summary>
		/// Needs elements to be set. Counts slots, including nulls left by the numRecords
		/// constructor.
		/// </summary>
		public int getLength()
		{
			return this.elements.Length;
		}
		
		
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			
			
			System.Int32 seqOfDataLength = (explicitTagging)?MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE):implicitLength;
			
			System.Collections.ArrayList seqOfvalues = new System.Collections.ArrayList();
			
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, seqOfDataLength);
			
			PKIMessage seqOfinstance;
			System.Int32 size = 0;
			
			while (!context.Expired())
			{
				seqOfinstance = new PKIMessage();
				seqOfinstance.Decode(buffer,true,size);
				seqOfvalues.Add(seqOfinstance);
			}
			
			elements = new PKIMessage[seqOfvalues.Count];
			System.Collections.ICollection templist = (System.Collections.ICollection) seqOfvalues;
			System.Object[] tempobjectarray = (System.Object[]) elements;
			Asn1Util.ToArray(templist, tempobjectarray);
			
			// An empty sequence breaks the one-element minimum and is rejected after decoding.
			// Encode checks the same rule before writing anything.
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

			for (System.Int32 i0 = elements.Length - 1; i0 >= 0; i0--)
			{
				dataCount = elements[i0].Encode(buffer, true);
				totalCount += dataCount;
			}
			
			if (explicitTagging)
			{
				totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
			}
			
			return totalCount;
		}
		
		
		public override void Print(System.IO.TextWriter _out, System.String _varName, System.Int32 _level)
		{
			if (elements != null)
			{
				for (System.Int32 i0 = 0; i0 < elements.Length; i0++)
				{
					// Each name joins _varName, a ja.jd string, the index and another ja.jd
					// string. For index 2, for example, the index part is "2".
					var _loopVar = _varName + ja.jd.I() + i0.ToString() + ja.jd.i();
                    elements[i0].Print(_out, _loopVar, _level);
				}
			}
		}
	}
}
