/*
 * Stores a SET OF Attribute values as an array and converts it to and from BER, requiring at least
 * one attribute in both directions. Decode gathers attributes until the enclosing length or
 * end-of-contents marker, copies them into elements and rejects an empty result. Encode checks the
 * same bound, writes attributes last-to-first into the backward-filling buffer and adds a SET
 * header. Print gives each attribute an indexed name at the same level.
 */
using System;
using System.Text;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

	//-----------------------------------------
	// UnauthAttributes Type
	//-----------------------------------------
	public partial class UnauthAttributes : Asn1Type {

		/// <summary>
		/// Null until assigned; Encode reads its Length directly, so it must be set and hold at
		/// least one attribute before encoding.
		/// </summary>
		public tr.gov.galrebex.renvevik.esya.asn.x509.Attribute [] elements;

		static UnauthAttributes()
        {
			SetKey2(_cmsValues._rtkey);
        }
		public UnauthAttributes ()
		{
  			elements = null;
		}

		public UnauthAttributes (int numRecords)
		{
		  elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[numRecords];
		}

		public UnauthAttributes (tr.gov.galrebex.renvevik.esya.asn.x509.Attribute [] elements_)
		{
		  this.elements = elements_;
		}




 		//BER Decoder
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
      		int implTag = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SET) : implicitLength;
 

		 	System.Collections.ArrayList array_1 = new System.Collections.ArrayList ();

			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, implTag);
		 	tr.gov.galrebex.renvevik.esya.asn.x509.Attribute elem;
		  	// Each pass decodes one fully tagged Attribute, so the loop ends exactly where the SET
		  	// content ends.
		  	while (!context.Expired())
		  	{
				elem = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute();
					elem.Decode (buffer, true, 0);				

				array_1.Add (elem);
			}
		  	
			elements = new tr.gov.galrebex.renvevik.esya.asn.x509.Attribute[array_1.Count];
	  		Asn1Util.ToArray (array_1,elements );
			

			// The size bound is checked only after the whole set is read, so an empty SET has
			// already consumed its header when this fails.
			if (elements.Length < 1) throw new Asn1ConsVioException("elements", elements.Length);
			if (explicitTagging && (implTag == Asn1Const.UNKNOWN_LENGTH))
				MatchTag (buffer, Asn1Tag.EOC);
      }
 		
		//BER Encoder
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			
			if (elements.Length < 1) throw new Asn1ConsVioException("elements", elements.Length);

			// Output keeps array order: index 0 is encoded last and so sits first after the SET
			// header.
			for(int i = elements.Length - 1; i >= 0; i--)
				{
				encodedLen = elements[i].Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}
		
 			
			//explicit tag is mandatory
			if (explicitTagging)
			{
	  			// The SET header (0x31) is prefixed once the content length is known; 50 content
	  			// bytes give 31 32, and 52 is returned.
	  			totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SET, totalEncodedLen);
				
			}
			return totalEncodedLen;
		}

		//Print Method
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
			

			if (elements != null) 
			{
				for (int i = 0; i < elements.Length; i++) 
				{
					// With _varName "attrs", element 1 prints as "attrs[1]"; each attribute prints
					// at the caller's level, not one deeper.
					string name = _varName + "["+i+"]";
					elements[i].Print(_out, name, _level);
				}
			}
			
		}  //end Print
 	

	} // UnauthAttributes
 
} // end namespace cms
