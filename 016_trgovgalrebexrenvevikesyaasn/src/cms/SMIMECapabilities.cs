/*
 * Holds a SEQUENCE OF SMIMECapability values as a plain array and converts it to and from BER.
 * Decode reads capabilities until the enclosing length or end-of-contents marker is reached,
 * gathers them in a list and then copies them into elements. Encode writes them last-to-first into
 * a buffer that fills from the end backwards, then puts the SEQUENCE header in front. Print hands
 * each element an indexed name.
 */
using System;
using System.Text;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

	//-----------------------------------------
	// SMIMECapabilities Type
	//-----------------------------------------
	public partial class SMIMECapabilities : Asn1Type {

		/// <summary>
		/// Null until a constructor or Decode assigns it; getLength and Encode read its Length
		/// directly, so it must be set first.
		/// </summary>
		public SMIMECapability [] elements;

		static SMIMECapabilities()
        {
			SetKey2(_cmsValues._rtkey);
        }
		public SMIMECapabilities ()
		{
  			elements = null;
		}

		/// <summary>
		/// Allocates numRecords empty slots; every slot must be filled before Encode, which calls
		/// Encode on each entry.
		/// </summary>
		public SMIMECapabilities (int numRecords)
		{
		  elements = new SMIMECapability[numRecords];
		}

		public SMIMECapabilities (SMIMECapability [] elements_)
		{
		  this.elements = elements_;
		}


public int getLength()  {
   return elements.Length;
}

 		//BER Decoder
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
      		int implTag = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
 

		 	System.Collections.ArrayList array_1 = new System.Collections.ArrayList ();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, implTag);
		 	SMIMECapability elem;
		  	// Each pass decodes one complete SEQUENCE-tagged capability; an empty body leaves
		  	// elements as a zero-length array, which is accepted.
		  	while (!context.Expired())
		  	{
				elem = new SMIMECapability();
					elem.Decode (buffer, true, 0);				

				array_1.Add (elem);
			}
		  	
			elements = new SMIMECapability[array_1.Count];
	  		Asn1Util.ToArray (array_1,elements );
			

			// An indefinite-length outer SEQUENCE ends with an end-of-contents marker, which must
			// be consumed so the buffer is positioned after this value.
			if (explicitTagging && (implTag == Asn1Const.UNKNOWN_LENGTH))
				MatchTag (buffer, Asn1Tag.EOC);
      }
 		
		//BER Encoder
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			
			// Runs in reverse because content is written backwards: encoding index 2, then 1, then
			// 0 leaves index 0 first in the output.
			for(int i = elements.Length - 1; i >= 0; i--)
				{
				encodedLen = elements[i].Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}
		
 			
			//explicit tag is mandatory
			if (explicitTagging)
			{
	  			// The header is added after the content because only now is the length known; e.g.
	  			// 20 content bytes gain 30 14, and 22 is returned.
	  			totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
				
			}
			return totalEncodedLen;
		}

		//Print Method
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			

			if (elements != null) 
			{
				for (int i = 0; i < elements.Length; i++) 
				{
					string name = _varName + "["+i+"]";
					elements[i].Print(_out, name, _level);
				}
			}
			
		}  //end Print
 	

	} // SMIMECapabilities
 
} // end namespace cms
