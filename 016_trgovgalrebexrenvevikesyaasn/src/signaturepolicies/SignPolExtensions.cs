/*
 * Holds an ASN.1 SEQUENCE OF SignPolExtn as a plain array and converts it to and from BER through
 * the Objective Systems ASN.1 runtime. Decode reads tagged elements until the enclosing length
 * runs out, and Encode writes them back last-first because the encode buffer is filled from the
 * end. Print hands each element to that element's own Print. The default constructor leaves the
 * array null, so callers must set it before calling Encode or getLength.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	/*sequenceOf SignPolExtensions*/
	using Com.Objsys.Asn1.Runtime;
	using System.Collections;
	using System.IO;

	public class SignPolExtensions : Asn1Type
	{
		public SignPolExtn[] elements;

		/// <summary>
		/// Runs once, when the type is first used, and passes the module's runtime key to SetKey2.
		/// </summary>
		static SignPolExtensions() 
		{
			SetKey2(_signaturepoliciesValues._rtkey);
		}

		/*constructor*/
		public SignPolExtensions ()
		{
			elements = null;
		}

		/*constructor*/
		public SignPolExtensions (int numRecords)
		{
			elements = new SignPolExtn [numRecords];
		}

		/*constructor*/
		public SignPolExtensions(SignPolExtn[] elements_)
		{
			elements = elements_;
		}

		public int getLength()
		{
			return elements.Length;
		}

		public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int seqLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList tempArr = new ArrayList ();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, seqLen);
			SignPolExtn element;
			int tmpVal = 0;
			// Elements are read until the byte count given by seqLen is used up. An empty sequence
			// yields a zero-length array, not null.
			while (!context.Expired()) 
			{
				element = new SignPolExtn ();
				element.Decode (buffer, true, tmpVal /*not used; element is tagged*/);
				tempArr.Add (element);
			}
			// The untyped ArrayList is copied into a typed SignPolExtn array, so that the elements
			// field holds exactly the decoded count.
			this.elements = new SignPolExtn[tempArr.Count];
			ArrayList arrList = tempArr;
			object[] array = this.elements;
			Asn1Util.ToArray (arrList, array);			
		}

		public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int encodedLength = 0;
			int encLen;

			// The last element is written first so that the output comes out in order. For
			// example, two elements of 12 and 9 bytes give 21, and explicit tagging adds a 2-byte
			// SEQUENCE header, for a total of 23.
			for (int i_ = elements.Length-1; i_ >= 0; i_--) 
			{
				encLen = elements[i_].Encode (buffer, true /*element is tagged*/);
				encodedLength += encLen;
			}
  
			if (explicitTagging) 
			{
				encodedLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, encodedLength);
			}
			return encodedLength;
		}

		public override void Print (TextWriter _out, string _varName, int _level)
		{
			if (elements != null) 
			{
				for (int i_ = 0; i_ < elements.Length; i_++) 
				{
					// The element's index is folded into the name passed down, so that each
					// printed element can be told apart.
					string new_varName = _varName + ja.jd.I() + i_.ToString() + ja.jd.i();
					elements[i_].Print (_out, new_varName, _level);
				}
			}
			return;
		}

	}

}
