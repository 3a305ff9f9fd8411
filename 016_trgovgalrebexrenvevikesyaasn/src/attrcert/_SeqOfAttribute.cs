/*
 * Holds a SEQUENCE OF Attribute as an array. Decode reads elements until the enclosing length is
 * used up, and Encode writes them from last to first so that the output keeps the array order.
 * Print names each element by combining the variable name with its index.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.Collections;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	public class _SeqOfAttribute : Asn1Type
	{
		/// <summary>
		/// null after the parameterless constructor; getLength and Encode both need it to be set.
		/// </summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[] elements;

		static _SeqOfAttribute()
		{
			Asn1Type.SetKey2(_attrcertValues._rtkey);
		}

		public _SeqOfAttribute()
		{
			elements = null;
		}
    
		/// <summary>
		/// Creates numRecords empty slots, each of which must be filled before Encode is called.
		/// </summary>
		public _SeqOfAttribute(int numRecords)
		{
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute  [numRecords];
		}
    
		public _SeqOfAttribute(tr.gov.galrebex.renvevik.esya.asn.x509.Attribute [] elements_)
		{
			elements = elements_;
		}
    
		public int getLength()
		{
			// Throws NullReferenceException if elements is null.
			return elements.Length;
		}
    

		/**
		 * Decodes a Asn1BerDecodeBuffer into a set of objects.
		 *
		 */
    
		public  override void Decode(Asn1BerDecodeBuffer buffer,
		   bool explicitTagging, int implicitLength)
		{
			int length = explicitTagging ?
				Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        
			ArrayList arrayList = new ArrayList();
        
			Asn1BerDecodeContext context =
				new Asn1BerDecodeContext(buffer, length);
        
			tr.gov.galrebex.renvevik.esya.asn.x509.Attribute temp;
			int i = 0;
        
			// Empty content yields a zero-length array rather than null.
			while (!context.Expired())
			{
				temp = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute  ();
				// Explicit tagging makes each element read its own tag and length, so the loop
				// needs no per-element length.
				temp.Decode(buffer, true, i);
        
				arrayList.Add(temp);
			}
        
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[arrayList.Count];
			// Copies the collected items into an array sized to their count, replacing any earlier
			// contents.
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
		
			// The loop runs in reverse because the buffer fills from its end: elements {x, y} are
			// encoded y then x and come out as x, y.
			for(int i = elements.Length -1; i >= 0 ; i--)
			{
				int length = elements[i].Encode(buffer, true);
				totalSize += length;
			}
        
			if (explicitTagging)
			{
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);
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
