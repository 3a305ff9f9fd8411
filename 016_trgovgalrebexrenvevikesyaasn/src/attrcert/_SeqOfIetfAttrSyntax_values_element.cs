/*
 * Wraps an array of IetfAttrSyntax_values_element as a SEQUENCE OF. Decode collects elements in an
 * ArrayList until the context expires and then sizes the array to their count. Encode walks the
 * array backwards and, when tagging is explicit, adds one SEQUENCE header over the summed lengths.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	public class _SeqOfIetfAttrSyntax_values_element : Asn1Type
	{
		public IetfAttrSyntax_values_element[] elements;

		static _SeqOfIetfAttrSyntax_values_element()
		{
			Asn1Type.SetKey2(_attrcertValues._rtkey);
		}

		public _SeqOfIetfAttrSyntax_values_element()
		{
			elements = null;
		}
    
		/// <summary>
		/// The slots start empty and must each be filled before encoding.
		/// </summary>
		public _SeqOfIetfAttrSyntax_values_element(int numRecords)
		{
			elements = new IetfAttrSyntax_values_element  [numRecords];
		}
    
		public _SeqOfIetfAttrSyntax_values_element(IetfAttrSyntax_values_element [] elements_)
		{
			elements = elements_;
		}
    
		public int getLength()
		{
			// Throws NullReferenceException when elements is null, as it is after the
			// parameterless constructor.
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
        
			IetfAttrSyntax_values_element temp;
			int i = 0;
        
			// Each element decodes with explicit tagging and consumes its own tag and length,
			// until the enclosing length runs out.
			while (!context.Expired())
			{
				temp = new IetfAttrSyntax_values_element  ();
				temp.Decode(buffer, true, i);
        
				arrayList.Add(temp);
			}
        
			elements = new IetfAttrSyntax_values_element[arrayList.Count];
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
		
			for(int i = elements.Length -1; i >= 0 ; i--)
			{
				int length = elements[i].Encode(buffer, true);
				totalSize += length;
			}
        
			// The header length is the sum of the element encodings; three 10-byte elements give a
			// header over 30 bytes.
			if (explicitTagging)
			{
				totalSize += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalSize);
			}
        
			return totalSize;
		}
    

		/// <summary>
		/// Each element prints at the caller's level under a name that holds its index; nothing
		/// prints for a null array.
		/// </summary>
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
