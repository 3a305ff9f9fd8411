/*
 * Holds a SET OF Attribute and converts it to and from BER, producing DER ordering on output.
 * Decode reads Attribute elements until the SET's length is used up and stores them in elements.
 * Encode writes each element into a scratch DER buffer and sorts the resulting byte strings. It
 * then copies them into the caller's buffer, so the output order does not depend on array order.
 * Print writes each element under an indexed name such as "attrs[0]".
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs10
{

    using tr.gov.galrebex.renvevik.esya.asn.x509;

	public class Attributes : Asn1Type
	{
		static Attributes()
		{
			SetKey2(_pkcs10Values._rtkey);
		}

		public Attribute[] elements;

		public Attributes()
		{
			this.elements = null;
		}
		public Attributes(int numRecords)
		{
			this.elements = new Attribute[numRecords];
		}
		public Attributes(Attribute[] elements_)
		{
			this.elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// With explicit tagging the SET tag is matched here and its length bounds the loop;
			// otherwise the caller has already read the tag and passes the length in.
			int implLen_240 = explicitTagging
				 ? MatchTag(buffer, Asn1Tag.SET)
				 : implicitLength;

			ArrayList vec_b3c = new ArrayList();
			Asn1BerDecodeContext subBuffer_02f = new Asn1BerDecodeContext(buffer, implLen_240);
			Attribute elem115;
			int i_c1e = 0; 
			// Each Attribute is asked to match its own tag; the loop ends once the decode context
			// reports that the SET's bytes are consumed.
			while (!subBuffer_02f.Expired()) {
				elem115 = new Attribute();
				elem115.Decode(buffer, true, i_c1e);
				vec_b3c.Add(elem115);
			}

			elements = new Attribute[vec_b3c.Count]; 
			Asn1Util.ToArray(vec_b3c, elements); 
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength_1ca = 0;
			int elemLen_a74 = 0;

			Asn1BerEncodeBuffer origBuffer_617 = buffer; 
			// DER requires SET OF elements to be ordered by their encodings, so each element is
			// first encoded alone into a scratch buffer; elements must be non-null, and an empty
			// array yields a zero-length SET.
			buffer = new Asn1DerEncodeBuffer ();

			Asn1OctetString[] sortedEncodings;
			sortedEncodings = new Asn1OctetString[elements.Length];

			for (int i_ea3 = elements.Length - 1; i_ea3 >= 0; i_ea3--) {
				elemLen_a74 = elements[i_ea3].Encode (buffer, true);   
				totalLength_1ca += elemLen_a74;   
				// MsgCopy captures the element's bytes, and Reset empties the scratch buffer for
				// the next element.
				sortedEncodings[i_ea3] = new Asn1OctetString(buffer.MsgCopy);
				buffer.Reset (); 
			}

			buffer = origBuffer_617;

			System.Array.Sort(sortedEncodings);

			// The encode buffer fills back to front, so writing the sorted encodings last-first
			// leaves them ascending; false writes just the stored bytes with no OCTET STRING tag.
			for (int i_ea3 = elements.Length - 1; i_ea3 >= 0; i_ea3--) {
				sortedEncodings[i_ea3].Encode (buffer, false);
			}
			
			if (explicitTagging)
				totalLength_1ca += buffer.EncodeTagAndLength(Asn1Tag.SET, totalLength_1ca);

			return totalLength_1ca;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			if (elements != null) {
				for (int i_94 = 0; i_94 < elements.Length; i_94++) {
					String elemName = _varName + "[" + i_94 + "]";
					elements[i_94].Print(_out, elemName, _level);
				}
			}
		}
	}

} // end namespace pkcs10
