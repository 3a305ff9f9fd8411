/*
 * Holds a SET OF SecurityCategory and, unlike the SEQUENCE OF holders, sorts the element encodings
 * before writing them, as DER requires for SET OF. Each element is encoded alone into a scratch
 * Asn1DerEncodeBuffer, copied out as an Asn1OctetString, and the scratch buffer is reset. The
 * sorted copies are then written as raw bytes into the caller's buffer. Decode keeps the elements
 * in the order it reads them.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.Collections;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	public class _SetOfSecurityCategory : Asn1Type
	{
		public SecurityCategory[] elements;

		static _SetOfSecurityCategory()
		{
			Asn1Type.SetKey2(_attrcertValues._rtkey);
		}

		public _SetOfSecurityCategory()
		{
			elements = null;
		}
    
		public _SetOfSecurityCategory(int numRecords)
		{
			elements = new SecurityCategory  [numRecords];
		}
    
		public _SetOfSecurityCategory(SecurityCategory [] elements_)
		{
			elements = elements_;
		}
    

		/**
		 * Decodes a Asn1BerDecodeBuffer into a set of objects.
		 *
		 */
    
		public  override void Decode(Asn1BerDecodeBuffer buffer,
		   bool explicitTagging, int implicitLength)
		{
			// Matches the SET tag instead of SEQUENCE.
			int length = explicitTagging ?
				Asn1Type.MatchTag(buffer, Asn1Tag.SET) : implicitLength;
        
			ArrayList arrayList = new ArrayList();
        
			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext(buffer, length);
        
			SecurityCategory temp;
			int i = 0;
        
			while (!context.Expired())
			{
				temp = new SecurityCategory  ();
				temp.Decode(buffer, true, i);
        
				arrayList.Add(temp);
			}
        
			elements = new SecurityCategory[arrayList.Count];
			Asn1Util.ToArray(arrayList, elements);
		}
    
		/**
		 * Encodes this message into a Asn1BerEncodeBuffer.
		 *
		 */

		public  override int Encode(Asn1BerEncodeBuffer buffer,
		   bool explicitTagging)
		{
			int totalSize = 0;
			int length;
			int octStrLength;
        
			// collector keeps the caller's buffer while buffer points at the scratch one; it is
			// restored once every element has been encoded.
			Asn1BerEncodeBuffer collector = buffer;
			buffer = new Asn1DerEncodeBuffer();
        
			Asn1OctetString[] octStrs = new Asn1OctetString[elements.Length];
        
			for (int i = elements.Length-1; i >= 0 ; i--)
			{
				length = elements[i].Encode(buffer, true);
				totalSize += length;
            
				// MsgCopy captures only this element's bytes, and Reset empties the scratch buffer
				// so the next element starts fresh.
				octStrs[i] = new Asn1OctetString(buffer.MsgCopy);
				buffer.Reset();
			}
        
			buffer = collector;
        
			// Array.Sort orders the copies, so the written order depends on the encodings rather
			// than on the elements array.
			Array.Sort(octStrs);
        
			for (int i = elements.Length-1; i >= 0 ; i--)
			{
				// Explicit false writes only the stored bytes, which already hold each element's
				// full tag, length and content; looping backwards puts the first sorted item first
				// in the output.
				octStrLength = octStrs[i].Encode(buffer, false);
			
				// We would NOT want to sum up here, because we've already
				// summed up the totalSize when encoding the sequences.
			}

			if (explicitTagging)
			{
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SET, totalSize);
			}
        
			return totalSize;
		}
    

		public  override void Print(TextWriter _out
		   , string _varName, int _level)
		{
			if (elements != null)
			{
				for (int i = 0; i < elements.Length; i++)
				{
					string elementName = _varName + ja.jd.I() + i + ja.jd.i();
            
					elements[i].Print(_out, elementName, _level);
				}
			}
		}
	}
}
