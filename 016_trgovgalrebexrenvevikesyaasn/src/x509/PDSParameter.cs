/*
 * Represents an ASN.1 SET with two optional members, a PrintableString and a T61 (Teletex) string
 * of 1 to 30 characters each, and converts it to and from BER. Decode accepts the members in
 * either order by peeking at each tag and rejects repeated or unknown tags. Encode writes
 * whichever members are set. Equals and GetHashCode treat a null member as absent.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class PDSParameter : Asn1Type
	{
		public Asn1PrintableString printable_string;
		public Asn1T61String teletex_string;

		static PDSParameter ()
		{
			Asn1Type.SetKey2 (_ExplicitValues._rtkey);
		}

		public PDSParameter ()
		{
			Init();
		}

		public PDSParameter (Asn1PrintableString printable_string_, 
		                     Asn1T61String teletex_string_)
		{
			printable_string = printable_string_;
			teletex_string = teletex_string_;
		}

		public PDSParameter (System.String printable_string_, System.String teletex_string_)
		{
			printable_string = new Asn1PrintableString (printable_string_);
			teletex_string = new Asn1T61String (teletex_string_);
		}

		public void Init()
		{
			printable_string = null;
			teletex_string = null;
		}

		public   override  bool Equals(Object obj) 
		{
			if (this == obj) 
				return true;
			if (!(obj is PDSParameter)) 
				return false;
			PDSParameter rhs = (PDSParameter)obj;
			// Each member must be either null on both sides or equal by its own Equals.
			if (this.printable_string == null) 
			{
				if (rhs.printable_string != null) 
					return false;
			} 
			else if (!printable_string.Equals (rhs.printable_string)) 
				return false;
			if (this.teletex_string == null) 
			{
				if (rhs.teletex_string != null) 
					return false;
			} 
			else if (!teletex_string.Equals (rhs.teletex_string)) 
				return false;
			return true;
		}

		public    override int GetHashCode()
		{
			int m_hashCode = 1;
			if (printable_string!=null)
			{
				m_hashCode = 31 * m_hashCode + printable_string.GetHashCode();
			}
			if (teletex_string!=null)
			{
				m_hashCode = 31 * m_hashCode + teletex_string.GetHashCode();
			}
			return m_hashCode;
		}


		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) 
		{
			int elemLen = (explicitTagging) ? (Asn1Type.MatchTag (buffer, Asn1Tag.SET)) : implicitLength;
			// Clearing both members first lets the null checks below catch a repeated tag, and any
			// member missing from the input stays null.
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, elemLen);
			Asn1Tag rem_tag = new Asn1Tag ();
			while (!context.Expired()) 
			{
				int len;
				// The tag is read only to choose the member; Mark and Reset rewind the buffer so
				// that the member's own Decode, called with explicit tagging, reads the tag again.
				buffer.Mark ();
				len = buffer.DecodeTagAndLength (rem_tag);
				// Universal class, primitive form, tag number 19 is the ASN.1 PrintableString tag;
				// 20 below is the TeletexString (T61String) tag.
				if (rem_tag.Equals((short)0, (short)0, 19) )
				{
					if (this.printable_string == null)
					{
						buffer.Reset ();
						printable_string = new Asn1PrintableString();
						printable_string.Decode(buffer, true, len);
						if(printable_string.Length <1 || printable_string.Length > 30)
							throw new Asn1ConsVioException (( "length(printable_string) <1 <= 30" ), printable_string.Length);
					} 
					else 
					{
						throw new Asn1SetDuplicateException (buffer, rem_tag);
					}
				}
				else if (rem_tag.Equals((short)0, (short)0, 20) )
				{
					if (this.teletex_string == null)
					{
						buffer.Reset ();
						teletex_string = new Asn1T61String();
						teletex_string.Decode(buffer, true, len);
						if(teletex_string.Length <1 || teletex_string.Length > 30)
							throw new Asn1ConsVioException (( "length(teletex_string) <1 <= 30" ), teletex_string.Length);
					} 
					else 
					{
						throw new Asn1SetDuplicateException (buffer, rem_tag);
					}
				}
				else
				{
					// Any other tag inside the set makes decoding fail.
					throw new Asn1NotInSetException (buffer, rem_tag);
				}
			}
		}


		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodingLength = 0;
			int totalLength;
			 
			// Because the buffer fills from back to front, writing teletex_string before
			// printable_string puts printable_string first in the output, in ascending tag order.
			if (teletex_string != null) 
			{
				if(teletex_string.Length <1 || teletex_string.Length > 30)
					throw new Asn1ConsVioException (( "length(teletex_string) <1 <= 30" ), teletex_string.Length);
				
				totalLength = teletex_string.Encode(buffer, true);
				encodingLength += totalLength;
			}
			if (printable_string != null) 
			{
				if(printable_string.Length <1 || printable_string.Length > 30)
					throw new Asn1ConsVioException (( "length(printable_string) <1 <= 30" ), printable_string.Length);
				
				totalLength = printable_string.Encode(buffer, true);
				encodingLength += totalLength;
			}

			// If both members are null and tagging is explicit, the result is an empty SET made of
			// just the tag and a zero length.
			if (explicitTagging) 
			{
				encodingLength += buffer.EncodeTagAndLength (Asn1Tag.SET, 
				                                             encodingLength);
			}
			return encodingLength;
		}

		public override void Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			// Members are printed one level deeper between braces, and absent members are left
			// out.
			Indent (_out, _level);
			_out.WriteLine (_varName + " {");
			if (this.printable_string != null) 
			{
				System.String newVarName = "printable_string";
				this.printable_string.Print(_out, newVarName, (_level + 1));
			}
			if (this.teletex_string != null) 
			{
				System.String newVarName = "teletex_string";
				this.teletex_string.Print(_out, newVarName, (_level + 1));
			}
			Indent (_out, _level);
			_out.WriteLine ("}");
		}
	} /* END OF SET CLASS */
} // namespace
