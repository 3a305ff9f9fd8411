/*
 * Models a SEQUENCE of a required object identifier and an optional open-type parameter, and
 * decodes and encodes it in BER. Decode resets both fields, requires the identifier as the first
 * element, and takes one following element as raw parameters if the enclosing length is not yet
 * used up. Encode writes parameters before the identifier because the buffer fills backwards, then
 * adds the SEQUENCE header when explicit tagging is requested. Print writes a bracketed block with
 * each present field one level deeper.
 */
using System;
using System.Text;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

	//-----------------------------------------
	// SMIMECapability Type
	//-----------------------------------------
	public partial class SMIMECapability : Asn1Type {

		public Asn1ObjectIdentifier capabilityID;
		/// <summary>
		/// Kept as undecoded open-type content; null means absent, and Encode then leaves it out.
		/// </summary>
		public Asn1OpenType parameters;

		static SMIMECapability()
        {
			SetKey2(_cmsValues._rtkey);
        }
		public SMIMECapability ()
		{
			Init();
		}

		public SMIMECapability (Asn1ObjectIdentifier capabilityID_, Asn1OpenType parameters_)
		{
			this.capabilityID = capabilityID_;
			this.parameters = parameters_;
		}

		public SMIMECapability (Asn1ObjectIdentifier capabilityID_)
		{
			this.capabilityID = capabilityID_;
		}

		public SMIMECapability (int[] capabilityID_, Asn1OpenType parameters_)
		{
			capabilityID = new Asn1ObjectIdentifier(capabilityID_);
			this.parameters = parameters_;
		}

		public SMIMECapability (int[] capabilityID_)
		{
			capabilityID = new Asn1ObjectIdentifier(capabilityID_);
		}


		/// <summary>
		/// Clears both fields; Decode calls it first, so a reused instance keeps no parameters from
		/// an earlier value when the new one has none.
		/// </summary>
		public void Init()
		{
			capabilityID = null;
			parameters = null;

  		}
 		
		//BER Decoder
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag = (explicitTagging) ? (MatchTag(buffer, Asn1Tag.SEQUENCE)) : implicitLength;

		  	Init();

			
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, implTag);
			IntHolder lenHolder = new IntHolder();

			// Class 0, form 0, tag 0x06 is the universal primitive OBJECT IDENTIFIER tag; anything
			// else in this position fails with a missing-required error.
			if (context.MatchElemTag (0,0,0x06,lenHolder,false))
			{
				capabilityID = new Asn1ObjectIdentifier();
				capabilityID.Decode (buffer, true, lenHolder.mValue);		

			}
			else
			{
				throw new Asn1MissingRequiredException (buffer);
			}


			// Parameters are read only if bytes remain in this SEQUENCE, and only one element is
			// taken; an identifier-only capability leaves parameters null.
			if (!context.Expired ()) {
				parameters = new Asn1OpenType();
				parameters.Decode (buffer, true, 0);		

			}

			if (explicitTagging && (implTag == Asn1Const.UNKNOWN_LENGTH))
				MatchTag (buffer, Asn1Tag.EOC);
      }
 		
		//BER Encoder
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			
			// Written first because the buffer fills from the end, so in the output the parameters
			// follow the identifier; capabilityID must be non-null because it is always encoded.
			if (parameters != null)  	
			{
				encodedLen = parameters.Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}

			// encode a primitive
			encodedLen = capabilityID.Encode (buffer,true);
			totalEncodedLen += encodedLen;
		
 			
			//explicit tag is mandatory
			if (explicitTagging)
			{
	  			// Example: 11 identifier bytes and no parameters give header 30 0B, and 13 is
	  			// returned.
	  			totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
				
			}
			return totalEncodedLen;
		}

		//Print Method
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
		 	Indent (_out, _level);
			_out.WriteLine(_varName + ": SEQUENCE {");
		 		

			//print capabilityID
			if (capabilityID != null)
			{
				capabilityID.Print(_out, "capabilityID",_level+1);
			}	
		

			//print parameters
      		if (parameters != null)
	 		{
	   			parameters.Print (_out, "parameters", _level + 1);
	 		}

		   	Indent (_out,_level);
			_out.WriteLine("}");
			
		}  //end Print
 	

	} // SMIMECapability
 
} // end namespace cms
