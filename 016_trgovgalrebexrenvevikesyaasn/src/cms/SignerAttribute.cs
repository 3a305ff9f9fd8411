/*
 * Holds a SEQUENCE OF SignerAttribute_element and converts it to and from BER; Print writes each
 * element under an indexed name at the caller's level. It enforces no minimum size, so an empty
 * sequence decodes to a zero-length array and encodes without error.
 */
using System;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
	/// <summary>
	///  SignerAttribute ::= SEQUENCE OF SignerAttribute_element
	/// </summary>
	public class SignerAttribute : Com.Objsys.Asn1.Runtime.Asn1Type
	{
		static SignerAttribute()
		{
			SetKey2(_etsi101733Values._rtkey);
		}
		public SignerAttribute_element[] elements;
		
		public SignerAttribute()
		{
			elements = null;
		}
		public SignerAttribute(int numRecords)
		{
			elements = new SignerAttribute_element[numRecords];
		}
		
		public SignerAttribute(SignerAttribute_element[] elements_)
		{
			elements = elements_;
		}
		
		
		/// <summary>
		/// Throws if elements is null, as it is after the parameterless constructor.
		/// </summary>
		public  int getLength()
		{
			return elements.Length;
		}
		
		public override void  Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int totalLength = 0;
			if (explicitTagging)
			{
				totalLength = MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE);
			}
			else
			{
				totalLength = implicitLength;
			}
			System.Collections.ArrayList tmpArray = new System.Collections.ArrayList();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext seqofContext = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, totalLength);
			SignerAttribute_element element;
			int i = 0;
			
			// Decodes one explicitly tagged element per pass until the context's length is used
			// up.
			while (!(seqofContext.Expired()))
			{
				element = new SignerAttribute_element();
				element.Decode(buffer, true, i);
				tmpArray.Add(element);
			}
			elements = new SignerAttribute_element[tmpArray.Count];
			Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(tmpArray, elements);
		}
		
		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int enc_len;
			// Runs backward so element 0 ends up first in a buffer that fills from the end. With
			// zero elements and explicit tagging, only the SEQUENCE tag and a zero length are
			// written, and 2 is returned.
			for (int i = elements.Length - 1; i >= 0; i--)
			{
				enc_len = elements[i].Encode(buffer, true);
				totalLength += enc_len;
			}
			if (explicitTagging)
			{
				totalLength += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength);
			}
			return totalLength;
		}
		
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			if (elements != null)
			{
				
				for (int i = 0; i < elements.Length; i++)
				{
					System.String varName = _varName + ja.jd.I() + i + ja.jd.i();
					elements[i].Print(_out, varName, _level);
				}
			}
		}
	}
}
