/*
 * Represents an ASN.1 SEQUENCE OF PrintableString that holds one to four strings, each 1 to 256
 * characters long, and converts it to and from BER. Decode reads strings until the enclosing
 * length is used up and then checks both size limits. Encode checks the same limits before
 * writing, and Equals and GetHashCode work on the element array entry by entry.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class OrganizationalUnitNames : Asn1Type 
	{
		/// <summary>
		/// Null until a constructor or Decode sets it; Decode always replaces it with a new array.
		/// </summary>
		public Asn1PrintableString [] elements;

		static OrganizationalUnitNames ()
		{
			Asn1Type.SetKey2 (_ExplicitValues._rtkey);
		}

		public OrganizationalUnitNames() 
		{
			elements = null;
		}

		public OrganizationalUnitNames (int numRecords) 
		{
			elements = new Asn1PrintableString[numRecords];
		}

		public OrganizationalUnitNames (Asn1PrintableString [] elements_) 
		{
			elements = elements_;
		}

		public int getLength() {
			return elements.Length;
		}

		public   override  bool Equals(Object obj) 
		{
		  if (this == obj) 
			return true;
		  if (!(obj is OrganizationalUnitNames)) 
			return false;
		  Asn1PrintableString [] rhs = ((OrganizationalUnitNames)obj).elements;
		  if (this.elements == null && rhs != null) 
			return false;
		  if (this.elements != null && rhs == null)
			return false;
		  if (this.elements == null && rhs == null)
			return true;
		  if (this.elements.Length != rhs.Length)
			return false;
		  // When the arrays are the same length, they are compared slot by slot: a slot that is
		  // null on one side only makes them unequal, and two null slots count as equal.
		  for (int i0 = 0; i0 < this.elements.Length; i0++) 
		  {
			if (this.elements [i0] == null && rhs [i0] != null)
			  return false;
			if (rhs [i0] == null && this.elements [i0] != null)
			  return false;
			if (rhs [i0] != null || this.elements [i0] != null) 
			{
			  if (!this.elements [i0].Equals (rhs [i0]))
				return false;
			}
		  }
		  return true;
		}

		public    override int GetHashCode()
		{
		  int m_hashCode = 1;
		  if (this.elements != null) 
		  {
			for (int i0 = 0; i0 < this.elements.Length; i0++) 
			{
			  if (this.elements [i0] != null) 
			  {
				// Null slots are skipped, so [a, null] and [null, a] get the same hash, though
				// Equals still tells them apart.
				m_hashCode = 31 * m_hashCode + this.elements [i0].GetHashCode();
			  }
			}
		  }
		  return m_hashCode;
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) 
		{
			// With explicit tagging, the outer SEQUENCE tag is read here and its length bounds the
			// loop; otherwise the caller has already read the tag and passes the length in.
			int elemLen = (explicitTagging) ? (Asn1Type.MatchTag (buffer, Asn1Tag.SEQUENCE)) : implicitLength;
			System.Collections.ArrayList seq0of = new System.Collections.ArrayList();
			Asn1BerDecodeContext context0seq = new Asn1BerDecodeContext (buffer, elemLen);
			while (!context0seq.Expired()) 
			{
				Asn1PrintableString elem = new Asn1PrintableString();
				elem.Decode(buffer, true, 0);
				if(elem.Length <1 || elem.Length > 256)
					throw new Asn1ConsVioException (( "length(elements) <1 <= 256" ), elem.Length);
				seq0of.Add (elem);
			}
			this.elements = new Asn1PrintableString[seq0of.Count];
			Asn1Util.ToArray (seq0of, (Object[])this.elements);
			
			// The one-to-four count is only checked once every element has been read, so a fifth
			// element is fully decoded before the error is raised.
			if(elements.Length<1 || elements.Length > 4)
				throw new Asn1ConsVioException (( "length(elements) <1 <= 4" ), elements.Length);
		}


		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int totalLength;
			if(elements.Length<1 || elements.Length > 4)
				throw new Asn1ConsVioException (( "length(elements) <1 <= 4" ), elements.Length);
			// The BER encode buffer fills from back to front, so the last element is written first
			// and the output keeps array order.
			for (int i0 = elements.Length - 1; i0 >= 0; i0--) 
			{
				if(elements [i0].Length <1 || elements [i0].Length > 256)
					throw new Asn1ConsVioException (( "length(elements) <1 <= 256" ), elements [i0].Length);
				totalLength = elements [i0].Encode (buffer, true);
				encodedLength += totalLength;
			}
			
			if (explicitTagging) 
			{
				// The SEQUENCE tag and length go in front of the content just written, and their
				// byte count is added to the returned total.
				encodedLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, encodedLength);
			}
			return encodedLength;
		}

		public override void Print (System.IO.TextWriter _out, System.String _varName, int _level)
		{
			if (this.elements != null) 
			{
			  for (int i0 = 0; i0 < this.elements.Length; i0++) 
			  {
				// Each element is printed as varName[i] at the caller's level, with no enclosing
				// braces.
				System.String newVarName1 = (_varName + "[" + i0 + "]") ;
				this.elements [i0].Print (_out, newVarName1, _level);
			  }
			}
		}
		/* END OF SEQUENCE OF CLASS */
	} /* END OF CLASS */
} // namespace
