/*
 * Holds a SEQUENCE whose two members, a notice reference and a display text, are both optional,
 * and converts it to and from BER. Decode recognises each member by its tag and leaves a member
 * null when its tag is not found. Encode writes whichever members are non-null, the text first
 * because the buffer fills backwards. Print lists the present members inside a bracketed block.
 */
using System;
using System.Text;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

	//-----------------------------------------
	// SPUserNotice Type
	//-----------------------------------------
	public partial class SPUserNotice : Asn1Type {

		public NoticeReference noticeRef;
		public DisplayText explicitText;

		static SPUserNotice()
        {
			SetKey2(_etsi101733Values._rtkey);
        }
		public SPUserNotice ()
		{
			Init();
		}

		public SPUserNotice (NoticeReference noticeRef_, DisplayText explicitText_)
		{
			this.noticeRef = noticeRef_;
			this.explicitText = explicitText_;
		}


		public void Init()
		{
			noticeRef = null;
			explicitText = null;

  		}
 		
		//BER Decoder
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag = (explicitTagging) ? (MatchTag(buffer, Asn1Tag.SEQUENCE)) : implicitLength;

		  	Init();

			
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, implTag);
			IntHolder lenHolder = new IntHolder();

			// Universal, constructed (32), tag 0x10: a SEQUENCE at the front is taken as the
			// notice reference; otherwise noticeRef stays null and decoding continues.
			if (context.MatchElemTag (0,32,0x10,lenHolder,false))
			{
				noticeRef = new NoticeReference();
				noticeRef.Decode (buffer, true, lenHolder.mValue);		

			}


			if (!context.Expired ()) {
			    // The tag is only looked at here, so an unrecognised tag leaves explicitText null
			    // instead of failing.
			    Asn1Tag tmpTag = buffer.PeekTag();
			    // Tags 12, 26 and 30 are the universal UTF8String, VisibleString and BMPString
			    // tags, the string forms accepted for the text.
			    if (tmpTag.Equals (Asn1Tag.UNIVERSAL, Asn1Tag.PRIM, 12) ||
			    	tmpTag.Equals (Asn1Tag.UNIVERSAL, 0, 26) ||
			    	tmpTag.Equals (Asn1Tag.UNIVERSAL, 0, 30))
			    {
			    	explicitText = new DisplayText();
			    	explicitText.Decode(buffer, true, lenHolder.mValue);
			    }
			}
		}

 		
		//BER Encoder
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			
			// Text goes into the backward-filling buffer before the reference, so the reference
			// comes first in the output.
			if (explicitText != null)  	
			{
				encodedLen = explicitText.Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}

			if (noticeRef != null)  	
			{
				encodedLen = noticeRef.Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}

 			
			//explicit tag is mandatory
			if (explicitTagging)
			{
	  			// With both members null this writes an empty SEQUENCE, 30 00, and returns 2.
	  			totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
				
			}
			return totalEncodedLen;
		}

		//Print Method
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
		 	Indent (_out, _level);
			_out.WriteLine(_varName + ": SEQUENCE {");
		 		

			//print noticeRef
      		if (noticeRef != null)
	 		{
	   			noticeRef.Print (_out, "noticeRef", _level + 1);
	 		}

			//print explicitText
			if (explicitText != null)
			{
				explicitText.Print(_out,"explicitText",_level+1);
			}	

		   	Indent (_out,_level);
			_out.WriteLine("}");
			
		}  //end Print
 	

	} // SPUserNotice
 
} // end namespace cms
