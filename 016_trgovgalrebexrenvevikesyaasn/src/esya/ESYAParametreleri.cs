/*
 * Holds a BER SEQUENCE OF ESYAParametre entries in the public elements array. Decode gathers
 * entries until the enclosing length runs out and then stores them as a new array. Encode writes
 * them, plus the SEQUENCE header when explicit tagging is requested. Print lists each entry in
 * order.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

    /// <summary>
    /// <para>Map to SEQUENCE OF</para>
    /// <seealso cref="ESYAParametreleri"/>
    /// </summary>
	public class ESYAParametreleri : Asn1Type {
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
		public ESYAParametre[] elements;
	    static ESYAParametreleri ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }

    	public ESYAParametreleri ()            
	    {
    	    elements = null;
	    }
	
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
	    public ESYAParametreleri (int numRecords) {
            elements = new ESYAParametre[numRecords];
			
	    }
	
        /// <summary>
        /// <para>Map to SEQUENCE OF -- Inherited -- array type </para>
        /// </summary>		
	    public ESYAParametreleri (ESYAParametre[] elements_) {
            elements = elements_;
			
	    }
	
	    /// <summary>
	    /// Needs elements to be non-null; the parameterless constructor leaves it null.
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
	        // Each entry carries its own SEQUENCE tag, hence the explicit flag and zero implicit
	        // length. An empty body gives a zero-length array.
	        while (!context.Expired()) {
	            ESYAParametre val = new ESYAParametre();
	            val.Decode(buffer, true, 0);
	            v.Add(val);
			}
			
			elements = new ESYAParametre[v.Count];
			Asn1Util.ToArray(v, elements);
	    }
	
	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
			int llen = elements.Length;
		
			int len = 0;
			// Reverse order, because the encode buffer fills from the end. Every slot must be
			// non-null, including those created by the numRecords constructor.
			for (int i = llen - 1; i >= 0; i--)
			{
				int tmpLen = elements[i].Encode(buffer, true);
				len += tmpLen;
			}
			
	        if (explicitTagging) {
	            // For example, entries of 20, 22 and 18 bytes give a header length of 60.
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
			        // Each entry prints at the caller's level, under the name followed by its
			        // index between the two ja.jd strings.
			        string _elementName = _varName + ja.jd.I() + i + ja.jd.i();				
					elements[i].Print(_out, _elementName, _level);
				}
	        }
	    }
	}
}
