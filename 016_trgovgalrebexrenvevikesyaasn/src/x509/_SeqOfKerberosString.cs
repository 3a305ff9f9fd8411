using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{

	/// <summary>
	/// Class for ASN.1 MA3 Type <I>_SeqOfKerberosString</I>.
	/// <P>ASN.1 Module Definition:
	/// <PRE>
	/// _SeqOfKerberosString ::= SEQUENCE OF GeneralString
	/// </PRE>
	/// </summary>


	public class _SeqOfKerberosString : Asn1Type
	{

		/// <summary>
		/// The field is null until set or decoded. getLength and Encode require it to be non-null,
		/// and Encode also requires every entry to be non-null.
		/// </summary>
		public Asn1GeneralString[] elements;

		/// <summary>
		/// Constructor for _SeqOfKerberosString.
		/// </summary>
		public _SeqOfKerberosString ()
		{
			elements = null;
		}

		/// <summary>
		/// Constructor for _SeqOfKerberosString.
		/// </summary>
		public _SeqOfKerberosString (int numRecords)
		{
			// Every entry starts as null and must be filled before Encode.
			elements = new Asn1GeneralString [numRecords];
		}

		/// <summary>
		/// Constructor for _SeqOfKerberosString.
		/// </summary>
		public _SeqOfKerberosString (Asn1GeneralString [] elements_)
		{
			// The array is stored by reference, so later changes to it show through this object.
			elements = elements_;
		}
		static _SeqOfKerberosString ()
		{
			Asn1Type.SetKey2 (_KerberosValues._rtkey);
		}

		/// <summary>
		/// Gets element count for _SeqOfKerberosString.
		/// </summary>
		public int getLength ()
		{
			return elements.Length;
		}

		/// <summary>
		/// Check to determine if _SeqOfKerberosString equal obj.
		/// </summary>
		public override bool Equals (Object obj)
		{
			if (this == obj)
				return (true);

			if (!(obj is _SeqOfKerberosString))
				return (false);

			// Two null arrays count as equal. Otherwise lengths must match, and null entries must
			// sit at the same positions.
			Asn1GeneralString[] Elements = ((_SeqOfKerberosString)obj).elements;
			if (elements == null && Elements != null)
				return false;
			if (elements != null && Elements == null)
				return false;
			if (elements == null && Elements == null)
				return true;
			if (elements.Length != Elements.Length)
				return (false);
			for (int i = 0; i < elements.Length; i++) {
				if (elements[i] == null && Elements[i] != null)
					return false;
				if (Elements[i] == null && elements[i] != null)
					return false;
				if (Elements[i] != null || elements[i] != null) {
					if (!((Asn1Type)elements[i]).Equals ((Asn1Type)Elements[i]))
						return false;
				}
			}
			return (true);
		}

		/// <summary>
		/// Calculates the object hash code for _SeqOfKerberosString.
		/// </summary>
		public override int GetHashCode ()
		{
			// Null entries are skipped. For two element hashes a and b the result is 961 + 31a +
			// b.
			int result = 1;
			if (elements != null) {
				for (int i = 0; i < elements.Length; i++)
					if (elements [i] != null)
						result = 31 * result + elements [i].GetHashCode ();
			}
			return result;
		}

		/// <summary>
		/// Decode _SeqOfKerberosString from buffer.
		/// </summary>
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging,
		                                          int implicitLength)
		{
			// If explicitTagging is false, the caller has already consumed the tag and passes the
			// content length.
			int llen = explicitTagging ?
				MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

			ArrayList elemList = new ArrayList ();

			Asn1BerDecodeContext seqContext =
					new Asn1BerDecodeContext (buffer, llen);
			Asn1GeneralString elem;

			int len = 0;
			// Each GeneralString is decoded with its own tag and length. The loop ends once the
			// context reports the sequence content consumed.
			while (!seqContext.Expired ()) {
				elem = new Asn1GeneralString ();
				elem.Decode (buffer, true, len);
				elemList.Add (elem);
			}

			// An empty sequence yields a zero-length array, never null.
			elements = new Asn1GeneralString[elemList.Count];
			ArrayList lv2 = elemList;
			Object[] lv3 = elements;
			Asn1Util.ToArray (lv2, lv3);
		}

		/// <summary>
		/// Encode _SeqOfKerberosString into buffer.
		/// </summary>
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int llen;

			// Content is written before its tag and length, and elements last to first, so the
			// buffer fills back to front and the output keeps array order.
			for (int i = elements.Length-1; i >= 0; i--) {
				llen = ((Asn1Type)elements[i]).Encode (buffer, true);
				totalLength += llen;
			}

			if (explicitTagging) {
				// Only the outer SEQUENCE tag depends on explicitTagging. An empty array encodes
				// to just this tag and a zero length, 2 bytes.
				totalLength += buffer.EncodeTagAndLength
					(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

		/// <summary>
		/// Print value in value notation.
		/// </summary>
		public override void Print (TextWriter _out, string _varName, int _level)
		{
			if (elements != null) {
				for (int i = 0; i < elements.Length; i++) {
					string varname = _varName + "[" + i + "]";
					((Asn1Type)elements[i]).Print (_out, varname, _level);
				}
			}
		}
	}
}
