/*
 * Holds a BER SEQUENCE with an INTEGER version, an optional [0]-tagged keyDerivationAlgorithm, a
 * keyEncryptionAlgorithm, an OCTET STRING encryptedKey and a DigestInfo keyHash, in that order.
 * All components except keyDerivationAlgorithm are required. Decode clears the fields and reads
 * the components in order, wrapping the optional one in its [0] tag and checking its length.
 * Encode writes them back in the same order and wraps keyDerivationAlgorithm in [0] only when it
 * is set. Print shows each non-null field one level deeper.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.cms;
using tr.gov.galrebex.renvevik.esya.asn.esya;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <para>Map to [UNIVERSAL 16] -- Inherited -- struct type </para>
    /// <seealso cref="ESYAPasswordRecipientInfo"/>
    /// </summary>
	public class ESYAPasswordRecipientInfo : Asn1Type {
        /// <summary>
        /// <para>Map to Integer -- Inherited -- java type long maps to this type</para>
        /// </summary>		
		public Asn1Integer version;
        /// <summary>
        /// <para>Map to [0] -- Inherited -- struct type </para>
        /// </summary>		
		public AlgorithmIdentifier keyDerivationAlgorithm;
        /// <summary>
        /// <para>Map to [UNIVERSAL 16] -- Inherited -- struct type </para>
        /// </summary>		
		public AlgorithmIdentifier keyEncryptionAlgorithm;
        /// <summary>
        /// <para>Map to OCTET STRING -- Inherited -- byte[] maps to this type</para>
        /// </summary>		
		public Asn1OctetString encryptedKey;
        /// <summary>
        /// <para>Map to [UNIVERSAL 16] -- Inherited -- struct type </para>
        /// </summary>		
		public DigestInfo keyHash;
	    static ESYAPasswordRecipientInfo ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYAPasswordRecipientInfo ()            
	    {
	        Init ();
	    }
	
	    public ESYAPasswordRecipientInfo (Asn1Integer version_, AlgorithmIdentifier keyDerivationAlgorithm_, AlgorithmIdentifier keyEncryptionAlgorithm_, Asn1OctetString encryptedKey_, DigestInfo keyHash_) {
            version  = version_;
				
            keyDerivationAlgorithm =		 keyDerivationAlgorithm_;
				
            keyEncryptionAlgorithm =		 keyEncryptionAlgorithm_;
				
            encryptedKey =		 encryptedKey_;
				
            keyHash =		 keyHash_;
			
	    }
	
	    /// <summary>
	    /// Leaves keyDerivationAlgorithm null, so Encode omits the [0] component entirely.
	    /// </summary>
	    public ESYAPasswordRecipientInfo (Asn1Integer version_, AlgorithmIdentifier keyEncryptionAlgorithm_, Asn1OctetString encryptedKey_, DigestInfo keyHash_) {
            version  = version_;
				
            keyEncryptionAlgorithm =		 keyEncryptionAlgorithm_;
				
            encryptedKey =		 encryptedKey_;
				
            keyHash =		 keyHash_;
			
	    }
	
	    public ESYAPasswordRecipientInfo (long version_, AlgorithmIdentifier keyDerivationAlgorithm_, AlgorithmIdentifier keyEncryptionAlgorithm_, byte[] encryptedKey_, DigestInfo keyHash_) {
            version  = new Asn1Integer ((long)version_);
				
            keyDerivationAlgorithm =		 keyDerivationAlgorithm_;
				
            keyEncryptionAlgorithm =		 keyEncryptionAlgorithm_;
				
            encryptedKey =		 new Asn1OctetString (encryptedKey_);
				
            keyHash =		 keyHash_;
			
	    }
	
	    /// <summary>
	    /// Same as the constructor above, but converts the long and the byte array into their ASN.1
	    /// runtime types.
	    /// </summary>
	    public ESYAPasswordRecipientInfo (long version_, AlgorithmIdentifier keyEncryptionAlgorithm_, byte[] encryptedKey_, DigestInfo keyHash_) {
            version  = new Asn1Integer ((long)version_);
				
            keyEncryptionAlgorithm =		 keyEncryptionAlgorithm_;
				
            encryptedKey =		 new Asn1OctetString (encryptedKey_);
				
            keyHash =		 keyHash_;
			
	    }
	
	    public void Init () {
    	    
            version = null;
				    
            keyDerivationAlgorithm = null;
				    
            keyEncryptionAlgorithm = null;
				    
            encryptedKey = null;
				    
            keyHash = null;
		    
	    }
	
	    public override void Decode(Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {	
	        // The SEQUENCE length when the tag is explicit, or implicitLength otherwise, bounds
	        // all five components.
	        int total_len = (explicitTagging) ?
	            MatchTag (buffer, Asn1Tag.SEQUENCE) : 
	            implicitLength;
	        // Clears every field so that the optional keyDerivationAlgorithm stays null unless it
	        // is present in this encoding.
	        Init ();
    
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, total_len); 
	        IntHolder lenHolder = new IntHolder ();
			
	        // Universal primitive tag 2 is INTEGER; version must come first.
	        if (context.MatchElemTag(0, 0, 2, lenHolder, false))
            {    
					version = new Asn1Integer();       
					version.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        // The arguments mean context-specific class (128), constructed form (32), tag 0, with
	        // the final true marking an explicit wrapper. If the tag is absent, nothing is thrown
	        // and the field stays null.
	        if (context.MatchElemTag(128, 32, 0, lenHolder, true))
            {    
		        // Records the buffer position so the bytes consumed by the inner
		        // AlgorithmIdentifier can be compared with the [0] wrapper length.
		        int startPos_ = buffer.ByteCount;
					keyDerivationAlgorithm = new AlgorithmIdentifier();       
					keyDerivationAlgorithm.Decode (buffer, true, lenHolder.mValue);
					// The inner decode must use exactly the wrapper's length unless the holder
					// reports -9999. For example, a wrapper length of 15 with 13 bytes consumed
					// throws Asn1InvalidLengthException.
					if ((buffer.ByteCount - startPos_) != lenHolder.mValue &&
					        lenHolder.mValue != -9999)
					{
					    throw new Asn1InvalidLengthException ();
					}
            }
					
	        // Universal constructed tag 16 is SEQUENCE. keyEncryptionAlgorithm and keyHash both
	        // match it, so they are told apart only by position.
	        if (context.MatchElemTag(0, 32, 16, lenHolder, false))
            {    
					keyEncryptionAlgorithm = new AlgorithmIdentifier();       
					keyEncryptionAlgorithm.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        if (context.MatchElemTag(0, 0, 4, lenHolder, false))
            {    
					encryptedKey = new Asn1OctetString();       
					encryptedKey.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
	        if (context.MatchElemTag(0, 32, 16, lenHolder, false))
            {    
					keyHash = new DigestInfo();       
					keyHash.Decode (buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException (buffer);
            }
					
        }

	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
		    int len = 0;
			
            // Components are encoded last to first because the buffer fills from the end. keyHash,
            // encryptedKey, keyEncryptionAlgorithm and version must all be non-null here.
            len += keyHash.Encode (buffer, true);
			
            len += encryptedKey.Encode (buffer, true);
			
            len += keyEncryptionAlgorithm.Encode (buffer, true);
			
            if (keyDerivationAlgorithm != null)
            {
                int tmpLen = keyDerivationAlgorithm.Encode (buffer, true);
                // Prefixes the encoded AlgorithmIdentifier with the [0] constructed tag and its
                // length. The wrapper bytes are then added to the component's total.
                tmpLen += buffer.EncodeTagAndLength (128, 32, 0, tmpLen);
                len += tmpLen;
            }
            
            // version goes in last so that it comes out first.
            len += version.Encode (buffer, true);
			
	        if (explicitTagging) {
	            // The SEQUENCE length covers every component written above, including the [0]
	            // wrapper when present.
	            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
	        }
	        return len;
	    }
   
 	
	    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	    {
  		    Indent(_out, _level);   _out.WriteLine (_varName + " = {");
            if (version != null)
            {
                // Each label comes from a ja.jd method, and a missing optional algorithm simply
                // prints no line.
                version.Print (_out, ja.jd.bc(), _level +1);
                      
            }
            if (keyDerivationAlgorithm != null)
            {
                keyDerivationAlgorithm.Print (_out, ja.jd.eG(), _level +1);
                      
            }
            if (keyEncryptionAlgorithm != null)
            {
                keyEncryptionAlgorithm.Print (_out, ja.jd.eg(), _level +1);
                      
            }
            if (encryptedKey != null)
            {
                encryptedKey.Print (_out, ja.jd.eH(), _level +1);
                      
            }
            if (keyHash != null)
            {
                keyHash.Print (_out, ja.jd.eh(), _level +1);
                      
            }
  		    Indent(_out, _level);   _out.WriteLine ("}");
	    }
	}
}
