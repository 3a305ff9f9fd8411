/*
 * Models a value that is exactly one of five string types, each limited to 1..128 in Length. The
 * selected alternative lives in the base class's choiceID and element, set through SetElement by
 * the constructors, the setters and Decode; ElemName, Encode and Print read them. Decode peeks at
 * the next tag, rewinds and lets the matching string type read the whole encoding. Encode writes
 * the chosen string with its own universal tag and adds no wrapper of its own. Both directions
 * throw Asn1ConsVioException when the Length falls outside 1..128.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{

	/// <summary>
	/// Class for ASN.1 MA3 Type <I>X520Title</I>.
	/// <P>ASN.1 Module Definition:
	/// <PRE>
	/// X520Title ::= CHOICE { 
	///   utf8String UTF8String (SIZE (1..128)),
	///   printableString PrintableString (SIZE (1..128)),
	///   teletexString TeletexString (SIZE (1..128)),
	///   universalString UniversalString (SIZE (1..128)),
	///   bmpString BMPString (SIZE (1..128)) }
	/// </PRE>
	/// </summary>

	public class X520Title : Asn1Choice
	{
		/// <summary>
		/// Choice IDs in definition order, stored as choiceID; ElemName maps any other value to
		/// UNKNOWN and Encode throws for it.
		/// </summary>
		public const byte _UTF8STRING = 1;
		public const byte _PRINTABLESTRING = 2;
		public const byte _TELETEXSTRING = 3;
		public const byte _UNIVERSALSTRING = 4;
		public const byte _BMPSTRING = 5;


		/// <summary>
		/// Constructor for X520Title.
		/// </summary>
		public X520Title ()
		{
		}

		/// <summary>
		/// Constructor for X520Title.
		/// </summary>
		public X520Title (byte choiceId_, Asn1Type element_)
		{
			// Nothing checks here that element_ matches choiceId_; Encode casts by the ID, so a
			// mismatched pair fails there with an InvalidCastException.
			SetElement (choiceId_, element_);
		}
		/// <summary>
		/// Runs once per type, before first instance creation, and hands the runtime the key held
		/// in _ExplicitValues.
		/// </summary>
		static X520Title ()
		{
			Asn1Type.SetKey2 (_ExplicitValues._rtkey);
		}

		/// <summary>
		/// Gets current choice name as string.
		/// </summary>
		public override string ElemName {
			get {
				// Gives the alternative's name from the definition, which Print uses as the label
				// for the element.
				switch (choiceID) {
				case _UTF8STRING:
					return "utf8String";
				case _PRINTABLESTRING:
					return "printableString";
				case _TELETEXSTRING:
					return "teletexString";
				case _UNIVERSALSTRING:
					return "universalString";
				case _BMPSTRING:
					return "bmpString";
				default:
					return UNKNOWN;
				}
			}
		}

		/// <summary>
		/// Set member element utf8String.
		/// </summary>
		public void Set_utf8String (Asn1UTF8String value)
		{
			// The typed parameter keeps ID and element type consistent; the 1..128 range is
			// checked only later, by Encode.
			SetElement (_UTF8STRING, value);
		}

		/// <summary>
		/// Set member element printableString.
		/// </summary>
		public void Set_printableString (Asn1PrintableString value)
		{
			SetElement (_PRINTABLESTRING, value);
		}

		/// <summary>
		/// Set member element teletexString.
		/// </summary>
		public void Set_teletexString (Asn1T61String value)
		{
			SetElement (_TELETEXSTRING, value);
		}

		/// <summary>
		/// Set member element universalString.
		/// </summary>
		public void Set_universalString (Asn1UniversalString value)
		{
			SetElement (_UNIVERSALSTRING, value);
		}

		/// <summary>
		/// Set member element bmpString.
		/// </summary>
		public void Set_bmpString (Asn1BMPString value)
		{
			SetElement (_BMPSTRING, value);
		}

		/// <summary>
		/// Decode X520Title from buffer.
		/// </summary>
		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging,
		                                          int implicitLength)
		{
			Asn1Tag tag = new Asn1Tag ();
			// Marks the start so that each branch can rewind after the tag has been peeked at.
			buffer.Mark ();

			// Reads the tag and gives the content length; llen is passed on, but because each
			// element decodes with explicit tagging it rereads its own tag and length.
			int llen = buffer.DecodeTagAndLength (tag);

			// Choice - utf8String
			if (tag.Equals (Asn1Tag.UNIV, Asn1Tag.PRIM, Asn1UTF8String._TAG)) {
				buffer.Reset ();
				Asn1UTF8String telem = new Asn1UTF8String ();
				telem.Decode (buffer, true, llen);
				// Checked after decoding, so an empty string or one of 129 fails even though the
				// bytes were well formed.
				if (telem.Length < 1 || telem.Length > 128)
					throw new Asn1ConsVioException ("utf8String", telem.Length);
				SetElement (_UTF8STRING, telem);
				return;
			}

			// Choice - printableString
			if (tag.Equals (Asn1Tag.UNIV, Asn1Tag.PRIM, Asn1PrintableString._TAG)) {
				buffer.Reset ();
				Asn1PrintableString telem = new Asn1PrintableString ();
				telem.Decode (buffer, true, llen);
				if (telem.Length < 1 || telem.Length > 128)
					throw new Asn1ConsVioException ("printableString", telem.Length);
				SetElement (_PRINTABLESTRING, telem);
				return;
			}

			// Choice - teletexString
			if (tag.Equals (Asn1Tag.UNIV, Asn1Tag.PRIM, Asn1T61String._TAG)) {
				buffer.Reset ();
				Asn1T61String telem = new Asn1T61String ();
				telem.Decode (buffer, true, llen);
				if (telem.Length < 1 || telem.Length > 128)
					throw new Asn1ConsVioException ("teletexString", telem.Length);
				SetElement (_TELETEXSTRING, telem);
				return;
			}

			// Choice - universalString
			if (tag.Equals (Asn1Tag.UNIV, Asn1Tag.PRIM, Asn1UniversalString._TAG)) {
				buffer.Reset ();
				Asn1UniversalString telem = new Asn1UniversalString ();
				telem.Decode (buffer, true, llen);
				if (telem.Length < 1 || telem.Length > 128)
					throw new Asn1ConsVioException ("universalString", telem.Length);
				SetElement (_UNIVERSALSTRING, telem);
				return;
			}

			// Choice - bmpString
			if (tag.Equals (Asn1Tag.UNIV, Asn1Tag.PRIM, Asn1BMPString._TAG)) {
				buffer.Reset ();
				Asn1BMPString telem = new Asn1BMPString ();
				telem.Decode (buffer, true, llen);
				if (telem.Length < 1 || telem.Length > 128)
					throw new Asn1ConsVioException ("bmpString", telem.Length);
				SetElement (_BMPSTRING, telem);
				return;
			}

			// No alternative's tag matched; the buffer and the tag that was read are passed to the
			// exception.
			throw new Asn1InvalidChoiceOptionException (buffer, tag);
		}

		/// <summary>
		/// Encode X520Title into buffer.
		/// </summary>
		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength = 0;
			int llen;

			// Exactly one element is written, so totalLength is just that element's encoded
			// length.
			switch (choiceID) {

			// Encode X520Title.utf8String
			case _UTF8STRING:
				{
					// The cast throws InvalidCastException if the stored element is not the type
					// this ID expects.
					Asn1UTF8String telem = (Asn1UTF8String)GetElement ();
					if (telem.Length < 1 || telem.Length > 128)
						throw new Asn1ConsVioException ("utf8String",
						                                telem.Length);
				}
				// Passing true makes the string write its own universal tag and length, which is
				// what Decode matches on.
				llen = ((Asn1Type)GetElement ()).Encode (buffer, true);
				totalLength += llen;
				break;

			// Encode X520Title.printableString
			case _PRINTABLESTRING:
				{
					Asn1PrintableString telem = (Asn1PrintableString)GetElement ();
					if (telem.Length < 1 || telem.Length > 128)
						throw new Asn1ConsVioException ("printableString",
						                                telem.Length);
				}
				llen = ((Asn1Type)GetElement ()).Encode (buffer, true);
				totalLength += llen;
				break;

			// Encode X520Title.teletexString
			case _TELETEXSTRING:
				{
					Asn1T61String telem = (Asn1T61String)GetElement ();
					if (telem.Length < 1 || telem.Length > 128)
						throw new Asn1ConsVioException ("teletexString",
						                                telem.Length);
				}
				llen = ((Asn1Type)GetElement ()).Encode (buffer, true);
				totalLength += llen;
				break;

			// Encode X520Title.universalString
			case _UNIVERSALSTRING:
				{
					Asn1UniversalString telem = (Asn1UniversalString)GetElement ();
					if (telem.Length < 1 || telem.Length > 128)
						throw new Asn1ConsVioException ("universalString",
						                                telem.Length);
				}
				llen = ((Asn1Type)GetElement ()).Encode (buffer, true);
				totalLength += llen;
				break;

			// Encode X520Title.bmpString
			case _BMPSTRING:
				{
					Asn1BMPString telem = (Asn1BMPString)GetElement ();
					if (telem.Length < 1 || telem.Length > 128)
						throw new Asn1ConsVioException ("bmpString",
						                                telem.Length);
				}
				llen = ((Asn1Type)GetElement ()).Encode (buffer, true);
				totalLength += llen;
				break;

			default:
				// Reached when choiceID is none of the five IDs.
				throw new Asn1InvalidChoiceOptionException ();
			}

			return totalLength;
		}

		/// <summary>
		/// Print value in value notation.
		/// </summary>
		public override void Print (TextWriter _out, string _varName, int _level)
		{
			// When no element is set, only the opening and closing braces are printed.
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (element != null)
				element.Print (_out, ElemName, _level + 1);

			Indent (_out, _level);
			_out.WriteLine ("}");
		}
	}
}
