/*
 * Holds one of five string kinds as an ASN.1 CHOICE and converts it to and from BER. Decode peeks
 * at the next tag, rewinds, and lets the matching string type read its own tag and content. Encode
 * dispatches on choiceID to the stored element. Both directions reject an empty string, and Print
 * writes the chosen alternative nested in braces under its ElemName.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	public class DirectoryString : Asn1Choice 
	{
    	/// <summary>
    	/// These choice IDs are what choiceID holds, but the Set_ methods and Encode's cases repeat
    	/// them as literals 1 to 5, so renumbering one means changing every place.
    	/// </summary>
    	public const byte _UTF8STRING = 1;
    	public const byte _PRINTABLESTRING = 2;
    	public const byte _TELETEXSTRING = 3;
    	public const byte _UNIVERSALSTRING = 4;
    	public const byte _BMPSTRING = 5;
		
		static DirectoryString() {
			Asn1Type.SetKey2(_ExplicitValues._rtkey);
		}

		/// <summary>
		/// Maps the current choiceID to the alternative's field name, which Print uses as the
		/// child's label; an unset or unknown ID yields ID_NOT_SET.
		/// </summary>
		override public string ElemName {
			get {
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
					return ID_NOT_SET;
				}
			}
		}

		public DirectoryString() {}		

		/// <summary>
		/// The caller must pass an element of the type the ID denotes, because Encode later casts
		/// the element to that type.
		/// </summary>
		public DirectoryString(byte choiceId_, Asn1Type element_) {
			SetElement(choiceId_,element_);
		}

		public void Set_utf8String(Asn1UTF8String value) {
			SetElement(1, value);
		}

		public void Set_printableString(Asn1PrintableString value) {
			SetElement(2, value);
		}

		public void Set_teletexString(Asn1T61String value) {
			SetElement(3, value);
		}

		public void Set_universalString(Asn1UniversalString value) {
			SetElement(4, value);
		}

		public void Set_bmpString(Asn1BMPString value) {
			SetElement(5, value);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,  int implicitLength) 
		{
			// Marks the position before reading the tag so each branch can Reset and hand the
			// whole tag-length-value to the string decoder, which is called with explicit tagging
			// and reads the tag again.
			Asn1Tag tmpTag = new Asn1Tag();
			buffer.Mark();
			int length_ = buffer.DecodeTagAndLength(tmpTag);

			// Each branch matches class 0 (universal), form 0 (primitive) and a universal tag
			// number: 12 UTF8String, 19 PrintableString, 20 T61String, 28 UniversalString, 30
			// BMPString.
			if (tmpTag.Equals(0, 0, 12)) {
				buffer.Reset();
				Asn1UTF8String elemVal = new Asn1UTF8String();
				elemVal.Decode(buffer, true, length_);
				// A decoded string of length 0 breaks the size constraint, so an empty value never
				// reaches SetElement.
				if (elemVal.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_UTF8STRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 19)) {
				buffer.Reset();
				Asn1PrintableString elemVal = new Asn1PrintableString();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_PRINTABLESTRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 20)) {
				buffer.Reset();
				Asn1T61String elemVal = new Asn1T61String();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_TELETEXSTRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 28)) {
				buffer.Reset();
				Asn1UniversalString elemVal = new Asn1UniversalString();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_UNIVERSALSTRING, elemVal);
			}
			else if (tmpTag.Equals(0, 0, 30)) {
				buffer.Reset();
				Asn1BMPString elemVal = new Asn1BMPString();
				elemVal.Decode(buffer, true, length_);
				if (elemVal.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal.Length);
				}
				SetElement(_BMPSTRING, elemVal);
			}
			else {
				// Any other tag matches none of the five alternatives, and the buffer stays past
				// the tag and length just read.
				throw new Asn1InvalidChoiceOptionException(buffer, tmpTag);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) 
		{
			int totalEncodedLength = 0, encodedLength;
			switch (choiceID) {
			case 1:
				Asn1UTF8String elemVal1 = (Asn1UTF8String)GetElement();
				// This is the same minimum-length check as in Decode, so an empty string throws
				// before any byte is written.
				if (elemVal1.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal1.Length);
				}
				encodedLength = elemVal1.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 2:
				Asn1PrintableString elemVal2 = (Asn1PrintableString)GetElement();
				if (elemVal2.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal2.Length);
				}
				encodedLength = elemVal2.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 3:
				Asn1T61String elemVal3 = (Asn1T61String)GetElement();
				if (elemVal3.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal3.Length);
				}
				encodedLength = elemVal3.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 4:
				Asn1UniversalString elemVal4 = (Asn1UniversalString)GetElement();
				if (elemVal4.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal4.Length);
				}
				encodedLength = elemVal4.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			case 5:
				Asn1BMPString elemVal5 = (Asn1BMPString)GetElement();
				if (elemVal5.Length < 1) {
					throw new Asn1ConsVioException(Resource_asn1rt_coders.cse, elemVal5.Length);
				}
				encodedLength = elemVal5.Encode(buffer, true);
				totalEncodedLength += encodedLength;
				break;
			default:
				throw new Asn1InvalidChoiceOptionException();
			}
  			return totalEncodedLength;
		}

    	public override void Print(TextWriter _out, string _varName, int _level) 
		{
			// Prints the name and an opening brace at this level, the chosen element one level
			// deeper, then the closing brace; with no element only the braces appear.
			Indent(_out, _level);
			_out.WriteLine(_varName + " {");
			if (element != null)
				element.Print(_out, ElemName, _level + 1);
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
