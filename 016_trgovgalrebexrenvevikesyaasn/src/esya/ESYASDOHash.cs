/*
 * Holds a BER SEQUENCE of a required AlgorithmIdentifier hashAlgorithm followed by a required
 * OCTET STRING hashValue. Decode clears both fields, then reads them in that order and throws
 * Asn1MissingRequiredException when either is absent. Encode writes them back in the same order,
 * and Print shows the non-null fields inside a brace-delimited block.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <para>Map to [UNIVERSAL 16] -- Inherited -- struct type </para>
    /// <seealso cref="ESYASDOHash"/>
    /// </summary>
	public class ESYASDOHash : Asn1Type {
        /// <summary>
        /// <para>Map to [UNIVERSAL 16] -- Inherited -- struct type </para>
        /// </summary>		
		public AlgorithmIdentifier hashAlgorithm;
        /// <summary>
        /// <para>Map to OCTET STRING -- Inherited -- byte[] maps to this type</para>
        /// </summary>		
		public Asn1OctetString hashValue;
	    static ESYASDOHash ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYASDOHash ()            
	    {
	        Init ();
	    }
	
        /// <summary>
        /// <para>Map to OCTET STRING -- Inherited -- byte[] maps to this type</para>
        /// </summary>		
	    public ESYASDOHash (AlgorithmIdentifier hashAlgorithm_, Asn1OctetString hashValue_) {
            hashAlgorithm  = hashAlgorithm_;
				
            hashValue =		 hashValue_;
			
	    }
	
        /// <summary>
        /// <para>Map to OCTET STRING -- Inherited -- byte[] maps to this type</para>
        /// </summary>		
	    public ESYASDOHash (AlgorithmIdentifier hashAlgorithm_, byte[] hashValue_) {
            // Wraps the byte array in an Asn1OctetString; the algorithm is stored as given.
            hashAlgorithm  = hashAlgorithm_;
				
            hashValue =		 new Asn1OctetString (hashValue_);
			
	    }
	
	    public void Init () {
    	    
            hashAlgorithm = null;
				    
            hashValue = null;
		    
	    }
	
	    public override void Decode(Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {	
	        // With explicit tagging, the outer SEQUENCE tag is matched and its length used;
	        // otherwise the caller's implicitLength bounds the two components.
	        int total_len = (explicitTagging) ?
	            MatchTag (buffer, Asn1Tag.SEQUENCE) : 
	            implicitLength;
	        // Clears both fields so that nothing from an earlier decode on this object remains.
	        Init ();
    
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, total_len); 
	        IntHolder lenHolder = new IntHolder ();
			
	        // Universal class, constructed form (32), tag 16 is SEQUENCE, which is the outer form
	        // of AlgorithmIdentifier. It must come first.
	        if (context.MatchElemTag(0, 32, 16, lenHolder, false))
            {    
					hashAlgorithm = new AlgorithmIdentifier();       
					// The algorithm is decoded with its own tag, using the length just matched.
					hashAlgorithm.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        // Universal primitive tag 4 is OCTET STRING; the hash value must follow the algorithm.
	        if (context.MatchElemTag(0, 0, 4, lenHolder, false))
            {    
					hashValue = new Asn1OctetString();       
					hashValue.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
        }

	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
		    int len = 0;
			
            // The value is written before the algorithm because the encode buffer fills from the
            // end. Both fields must be non-null, since neither is checked.
            len += hashValue.Encode (buffer, true);
			
            len += hashAlgorithm.Encode (buffer, true);
			
	        if (explicitTagging) {
	            // The header length is the sum of the two component lengths. For example, a
	            // 15-byte algorithm element and a 34-byte value element give 49.
	            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
	        }
	        return len;
	    }
   
 	
	    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	    {
  		    Indent(_out, _level);   _out.WriteLine (_varName + " = {");
            if (hashAlgorithm != null)
            {
                // Each field prints one level deeper, under the label from its ja.jd method.
                hashAlgorithm.Print (_out, ja.jd.DQ(), _level +1);
                      
            }
            if (hashValue != null)
            {
                hashValue.Print (_out, ja.jd.eI(), _level +1);
                      
            }
  		    Indent(_out, _level);   _out.WriteLine ("}");
	    }
	}
}
