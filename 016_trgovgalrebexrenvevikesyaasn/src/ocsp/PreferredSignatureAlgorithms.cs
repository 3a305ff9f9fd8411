/*
 * Represents a SEQUENCE OF PreferredSignatureAlgorithm as a plain array. Decode collects elements
 * into a list until the decode context reaches the end of the outer length, then copies them into
 * a new array. Encode writes the array from the last element to the first and adds the SEQUENCE
 * header at the end. Print writes no header of its own and prints each element at the caller's
 * indentation level.
 */
using System;
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{

	public class PreferredSignatureAlgorithms : Asn1Type
	{
		static PreferredSignatureAlgorithms()
		{
			Asn1Type.SetKey2(_ocspValues._rtkey);
		}

		public PreferredSignatureAlgorithms()
		{
			// With this constructor, elements is null, so getLength and Encode throw until an
			// array is assigned or Decode runs.
			this.elements = null;
		}

		public PreferredSignatureAlgorithms(int numRecords)
		{
			// Every slot starts null and must be filled before Encode, which calls Encode on each
			// element.
			this.elements = new PreferredSignatureAlgorithm[numRecords];
		}

		public PreferredSignatureAlgorithms(PreferredSignatureAlgorithm[] elements_)
		{
			this.elements = elements_;
		}

		/// <summary>
		/// Reads the array length directly. It is 0 after decoding an empty sequence.
		/// </summary>
		public int getLength()
		{
			return elements.Length;
		}

		public PreferredSignatureAlgorithm[] elements;


		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int decodedLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
			ArrayList vt5 = new ArrayList();

			Asn1BerDecodeContext _context= new Asn1BerDecodeContext(buffer, decodedLength);
			// The loop stops once the bytes consumed reach the outer length. An empty SEQUENCE
			// therefore yields a zero-length array rather than null.
			while (!_context.Expired())
			{
				PreferredSignatureAlgorithm element = new PreferredSignatureAlgorithm();
				// Each element matches its own SEQUENCE tag because explicit tagging is requested,
				// so the implicit length of 0 is not used.
				element.Decode(buffer, true, 0);
				vt5.Add(element);
			} // end of loop for this field of type PreferredSignatureAlgorithm
			// Replaces any previous array, so elements from an earlier decode are discarded.
			elements = new PreferredSignatureAlgorithm[vt5.Count];
			Asn1Util.ToArray(vt5, elements);

		} // end of method PreferredSignatureAlgorithms.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalEncodedLength = 0;
			int encodedLength;

			// encoding last member first (so they appear in the correct order)
			for (int _i = elements.Length-1; _i>=0; _i--)
			{
				encodedLength = elements[_i].Encode(buffer, true);
				totalEncodedLength += encodedLength;
			}

			if (explicitTagging)
			{
				totalEncodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalEncodedLength);
			}

			return totalEncodedLength;

		} // end of method PreferredSignatureAlgorithms.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(TextWriter _out, String _varName, int _level)
		{

			if (elements != null)
				for (int _i = 0; _i < elements.Length; _i++)
				{
					// Elements are named by index. Example: a field called prefs prints as
					// prefs[0], prefs[1], and so on.
					String elementItem = _varName + "["+_i+"]";
					elements[_i].Print(_out, elementItem, _level);
				}
		} // end of method PreferredSignatureAlgorithms.Print(TextWriter,string,int)

	} // end of class PreferredSignatureAlgorithms
}
