/*
 * Holds a BER SEQUENCE OF ESYAKartAnahtar entries in the public elements array. Decode reads
 * entries until the enclosing length is used up and then copies them into a new array. Encode
 * writes every entry, plus the SEQUENCE header when explicit tagging is requested. Print lists the
 * entries in order.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <para>Map to SEQUENCE OF</para>
    /// <seealso cref="ESYAKartAnahtarlari"/>
    /// </summary>
	public class ESYAKartAnahtarlari : Asn1Type {
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
		public ESYAKartAnahtar[] elements;
	    static ESYAKartAnahtarlari ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYAKartAnahtarlari ()            
	    {
    	    elements = null;
	    }
	
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
	    public ESYAKartAnahtarlari (int numRecords) {
            elements = new ESYAKartAnahtar[numRecords];
			
	    }
	
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
	    public ESYAKartAnahtarlari (ESYAKartAnahtar[] elements_) {
            elements = elements_;
			
	    }
	
	    /// <summary>
	    /// Requires elements to be set; after the parameterless constructor it stays null until
	    /// Decode or an assignment fills it.
	    /// </summary>
	    public int getLength()
	    {
	        return elements.Length;
	    }
	
	    public override void Decode(Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {	
	        int total_len = (explicitTagging) ?
	            MatchTag (buffer, Asn1Tag.SEQUENCE) :
	            implicitLength;
	        System.Collections.ArrayList v = new System.Collections.ArrayList();
    
	        Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, total_len); 
	        // Each entry is decoded with its own SEQUENCE tag. An empty SEQUENCE OF therefore
	        // yields a zero-length array rather than null.
	        while (!context.Expired()) {
	            ESYAKartAnahtar val = new ESYAKartAnahtar();
	            val.Decode(buffer, true, 0);
	            v.Add(val);
			}
			
			elements = new ESYAKartAnahtar[v.Count];
			Asn1Util.ToArray(v, elements);
	    }
	
	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
			int llen = elements.Length;
		
			int len = 0;
			// Runs from the last element to the first because the encode buffer fills from the
			// end. Slots left null by the numRecords constructor must be filled before this runs.
			for (int i = llen - 1; i >= 0; i--)
			{
				int tmpLen = elements[i].Encode(buffer, true);
				len += tmpLen;
			}
			
	        if (explicitTagging) {
	            // The header length is the sum of all entry lengths. For example, two entries of
	            // 40 and 35 bytes give 75.
	            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
	        }
	        return len;
	    }
 	
	    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
	    {
	        if (elements != null)
	        {
				for (int i = 0; i < elements.Length; i++)
				{
			        // Each entry is printed at the same level, under the given name followed by
			        // its index between the two ja.jd strings.
			        string _elementName = _varName + ja.jd.I() + i + ja.jd.i();				
					elements[i].Print(_out, _elementName, _level);
				}
	        }
	    }
	}
}
