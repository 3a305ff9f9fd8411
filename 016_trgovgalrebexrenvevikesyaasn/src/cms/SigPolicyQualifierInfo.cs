/*
 * Models a SEQUENCE of a required object identifier followed by an optional open-type qualifier,
 * and converts it to and from BER. Decode clears both fields, requires the identifier as the first
 * element and treats one remaining element as the qualifier. Encode writes the qualifier before
 * the identifier because the buffer fills from the end, then adds the SEQUENCE header. Print nests
 * each present field one level under a bracketed heading.
 */
using System;
using System.Text;



using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{

	//-----------------------------------------
	// SigPolicyQualifierInfo Type
	//-----------------------------------------
	public partial class SigPolicyQualifierInfo : Asn1Type {

		public Asn1ObjectIdentifier sigPolicyQualifierId;
		/// <summary>
		/// Kept as raw encoded content; null means absent, and Encode then skips it.
		/// </summary>
		public Asn1OpenType qualifier;

		static SigPolicyQualifierInfo()
        {
			SetKey2(_etsi101733Values._rtkey);
        }
		public SigPolicyQualifierInfo ()
		{
			Init();
		}

		public SigPolicyQualifierInfo (Asn1ObjectIdentifier sigPolicyQualifierId_, Asn1OpenType qualifier_)
		{
			this.sigPolicyQualifierId = sigPolicyQualifierId_;
			this.qualifier = qualifier_;
		}

		public SigPolicyQualifierInfo (Asn1ObjectIdentifier sigPolicyQualifierId_)
		{
			this.sigPolicyQualifierId = sigPolicyQualifierId_;
		}

		public SigPolicyQualifierInfo (int[] sigPolicyQualifierId_, Asn1OpenType qualifier_)
		{
			sigPolicyQualifierId = new Asn1ObjectIdentifier(sigPolicyQualifierId_);
			this.qualifier = qualifier_;
		}

		public SigPolicyQualifierInfo (int[] sigPolicyQualifierId_)
		{
			sigPolicyQualifierId = new Asn1ObjectIdentifier(sigPolicyQualifierId_);
		}


		/// <summary>
		/// Runs at the start of Decode so that a qualifier from an earlier value never carries over
		/// into a new one that has none.
		/// </summary>
		public void Init()
		{
			sigPolicyQualifierId = null;
			qualifier = null;

  		}
 		
		//BER Decoder
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implTag = (explicitTagging) ? (MatchTag(buffer, Asn1Tag.SEQUENCE)) : implicitLength;

		  	Init();

			
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, implTag);
			IntHolder lenHolder = new IntHolder();

			// Universal primitive tag 0x06 (OBJECT IDENTIFIER) must come first; otherwise decoding
			// stops with a missing-required error.
			if (context.MatchElemTag (0,0,0x06,lenHolder,false))
			{
				sigPolicyQualifierId = new Asn1ObjectIdentifier();
				sigPolicyQualifierId.Decode (buffer, true, lenHolder.mValue);		

			}
			else
			{
				throw new Asn1MissingRequiredException (buffer);
			}


			// The qualifier is read only while bytes remain in the SEQUENCE, and exactly one
			// element is taken; an identifier-only value leaves it null.
			if (!context.Expired ()) {
				qualifier = new Asn1OpenType();
				qualifier.Decode (buffer, true, 0);		

			}

		}

 		
		//BER Encoder
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLen = 0;
			int encodedLen;

			
			// Goes in first so that, read front to back, the identifier comes before it;
			// sigPolicyQualifierId must be set because it is encoded unconditionally.
			if (qualifier != null)  	
			{
				encodedLen = qualifier.Encode (buffer, true);
				totalEncodedLen += encodedLen;
			}

			// encode a primitive
			encodedLen = sigPolicyQualifierId.Encode (buffer,true);
			totalEncodedLen += encodedLen;
		
 			
			//explicit tag is mandatory
			if (explicitTagging)
			{
	  			// Example: 9 identifier bytes and 12 qualifier bytes give header 30 15, and 23 is
	  			// returned.
	  			totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
				
			}
			return totalEncodedLen;
		}

		//Print Method
		public override void Print(System.IO.TextWriter _out, string _varName, int _level) {
		 	Indent (_out, _level);
			_out.WriteLine(_varName + ": SEQUENCE {");
		 		

			//print sigPolicyQualifierId
			if (sigPolicyQualifierId != null)
			{
				sigPolicyQualifierId.Print(_out, "sigPolicyQualifierId",_level+1);
			}	
		

			//print qualifier
      		if (qualifier != null)
	 		{
	   			qualifier.Print (_out, "qualifier", _level + 1);
	 		}

		   	Indent (_out,_level);
			_out.WriteLine("}");
			
		}  //end Print
 	

	} // SigPolicyQualifierInfo
 
} // end namespace cms
