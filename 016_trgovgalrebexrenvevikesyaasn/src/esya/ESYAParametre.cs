/*
 * Holds a BER SEQUENCE of a required PrintableString paramName followed by a required OCTET STRING
 * paramValue. Decode clears both fields, reads them in that order and throws
 * Asn1MissingRequiredException when either is missing. Encode writes them back in the same order,
 * and Print shows the non-null fields one level deeper.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <seealso cref="ESYAParametre"/>
    /// </summary>
	public class ESYAParametre : Asn1Type {
        /// <summary>
        /// <para>Map to PrintableString -- Inherited -- java string maps to this type</para>
        /// </summary>		
		public Asn1PrintableString paramName;
		public Asn1OctetString paramValue;
	    static ESYAParametre ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYAParametre ()            
	    {
	        Init ();
	    }
	
        /// <summary>
        /// <para>Map to PrintableString -- Inherited -- java string maps to this type</para>
        /// </summary>		
	    public ESYAParametre (Asn1PrintableString paramName_, Asn1OctetString paramValue_) {
            paramName  = paramName_;
				
            paramValue =		 paramValue_;
			
	    }
	
        /// <summary>
        /// <para>Map to PrintableString -- Inherited -- java string maps to this type</para>
        /// </summary>		
	    public ESYAParametre (string paramName_, byte[] paramValue_) {
            // Wraps the plain string and byte array in their ASN.1 runtime types.
            paramName  = new Asn1PrintableString ((string)paramName_);
				
            paramValue =		 new Asn1OctetString (paramValue_);
			
	    }
	
	    public void Init () {
    	    
            paramName = null;
				    
            paramValue = null;
		    
	    }
	
	    public override void Decode(Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {	
	        // Uses the SEQUENCE length when the tag is explicit, or the caller's implicitLength
	        // otherwise, as the bound for both components.
	        int total_len = (explicitTagging) ?
	            MatchTag (buffer, Asn1Tag.SEQUENCE) : 
	            implicitLength;
	        // Clears both fields so that nothing from an earlier decode on this object survives.
	        Init ();
    
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, total_len); 
	        IntHolder lenHolder = new IntHolder ();
			
	        // Universal primitive tag 19 is PrintableString. A name encoded as any other string
	        // type fails here with a missing-required error.
	        if (context.MatchElemTag(0, 0, 19, lenHolder, false))
            {    
					paramName = new Asn1PrintableString();       
					paramName.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        // Universal primitive tag 4 is OCTET STRING; it must directly follow the name.
	        if (context.MatchElemTag(0, 0, 4, lenHolder, false))
            {    
					paramValue = new Asn1OctetString();       
					paramValue.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
        }

	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
		    int len = 0;
			
            // The value is encoded before the name because the buffer fills from the end. Both
            // fields must be non-null, since neither is checked.
            len += paramValue.Encode (buffer, true);
			
            len += paramName.Encode (buffer, true);
			
	        if (explicitTagging) {
	            // For example, a 10-byte name element and a 6-byte value element give a SEQUENCE
	            // length of 16.
	            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
	        }
	        return len;
	    }
   
 	
	    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	    {
  		    Indent(_out, _level);   _out.WriteLine (_varName + " = {");
            if (paramName != null)
            {
                // Labels come from the ja.jd methods, and each field is indented one level deeper.
                paramName.Print (_out, ja.jd.eF(), _level +1);
                      
            }
            if (paramValue != null)
            {
                paramValue.Print (_out, ja.jd.ef(), _level +1);
                      
            }
  		    Indent(_out, _level);   _out.WriteLine ("}");
	    }
	}
}
