/*
 * Holds a BER SEQUENCE of three required components: two UTF8String values, anahtarKarti and
 * anahtarID, followed by the OCTET STRING anahtar. Decode clears the fields and then reads the
 * components strictly in that order. It throws Asn1MissingRequiredException as soon as one is
 * absent. Encode writes the components back so they come out in the same order. Print writes a
 * brace-delimited block with one deeper line for each non-null field.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <seealso cref="ESYAKartAnahtar"/>
    /// </summary>
	public class ESYAKartAnahtar : Asn1Type {
	    /// <summary>
        /// <para>Map to UTF8String -- Inherited -- java string maps to this type</para>
        /// </summary>		
		public Asn1UTF8String anahtarKarti;
	    /// <summary>
        /// <para>Map to UTF8String -- Inherited -- java string maps to this type</para>
        /// </summary>		
		public Asn1UTF8String anahtarID;
		public Asn1OctetString anahtar;
	    static ESYAKartAnahtar ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYAKartAnahtar ()            
	    {
	        Init ();
	    }
	
	    public ESYAKartAnahtar (Asn1UTF8String anahtarKarti_, Asn1UTF8String anahtarID_ , Asn1OctetString anahtar_) {
            anahtarKarti  = anahtarKarti_;
				
            anahtarID =		 anahtarID_;
				
            anahtar =		 anahtar_;
			
	    }
	
        /// <summary>
        /// <para>Map to UTF8String -- Inherited -- java string maps to this type</para>
        /// </summary>		
	    public ESYAKartAnahtar (string anahtarKarti_, string anahtarID_ , byte[] anahtar_) {
            // Wraps each plain argument in the matching ASN.1 runtime type.
            anahtarKarti  = new Asn1UTF8String ((string)anahtarKarti_);
				
            anahtarID =		 new Asn1UTF8String ((string)anahtarID_);
				
            anahtar =		 new Asn1OctetString (anahtar_);
			
	    }
	
	    public void Init () {
    	    
            anahtarKarti = null;
				    
            anahtarID = null;
				    
            anahtar = null;
		    
	    }
	
	    public override void Decode(Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {	
	        // With explicit tagging, the SEQUENCE tag is matched here and its length bounds the
	        // components; otherwise the caller's implicitLength does.
	        int total_len = (explicitTagging) ?
	            MatchTag (buffer, Asn1Tag.SEQUENCE) : 
	            implicitLength;
	        // Clears the fields so that values from an earlier decode on this object do not carry
	        // over.
	        Init ();
    
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, total_len); 
	        IntHolder lenHolder = new IntHolder ();
			
	        // The arguments mean universal class (0), primitive form (0) and tag 12, which is
	        // UTF8String. The next step uses the same tag, so the two strings are told apart only
	        // by their position.
	        if (context.MatchElemTag(0, 0, 12, lenHolder, false))
            {    
					anahtarKarti = new Asn1UTF8String();       
					anahtarKarti.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        if (context.MatchElemTag(0, 0, 12, lenHolder, false))
            {    
					anahtarID = new Asn1UTF8String();       
					anahtarID.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        if (context.MatchElemTag(0, 0, 4, lenHolder, false))
            {    
					anahtar = new Asn1OctetString();       
					anahtar.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
        }

	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
		    int len = 0;
			
            // The encode buffer is filled from the end, so components are written last to first to
            // come out in declared order. Every field must be non-null here, because none is
            // checked.
            len += anahtar.Encode (buffer, true);
			
            len += anahtarID.Encode (buffer, true);
			
            len += anahtarKarti.Encode (buffer, true);
			
	        if (explicitTagging) {
	            // The header is written after the content it precedes. For example, components of
	            // 7, 5 and 18 bytes give a SEQUENCE length of 30.
	            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
	        }
	        return len;
	    }
   
 	
	    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	    {
  		    Indent(_out, _level);   _out.WriteLine (_varName + " = {");
            if (anahtarKarti != null)
            {
                // Each field is printed one level deeper, under the label returned by its ja.jd
                // method.
                anahtarKarti.Print (_out, ja.jd.ed(), _level +1);
                      
            }
            if (anahtarID != null)
            {
                anahtarID.Print (_out, ja.jd.eE(), _level +1);
                      
            }
            if (anahtar != null)
            {
                anahtar.Print (_out, ja.jd.ee(), _level +1);
                      
            }
  		    Indent(_out, _level);   _out.WriteLine ("}");
	    }
	}
}
