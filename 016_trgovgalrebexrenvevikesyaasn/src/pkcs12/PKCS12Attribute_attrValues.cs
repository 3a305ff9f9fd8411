/*
 * Holds the values of a PKCS#12 attribute as a SET OF open-type values, each kept as the raw
 * encoding of whatever type it carries. Decode collects values until the SET's length is consumed
 * and then checks for an end-of-contents marker when needed. Encode walks the array from the end
 * into a buffer that fills back to front, so values appear in array order. It adds the SET tag
 * only when asked.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{

	public class PKCS12Attribute_attrValues : Asn1Type
	{
		static PKCS12Attribute_attrValues()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public Asn1OpenType[] elements;

		public PKCS12Attribute_attrValues()
		{
			this.elements = null;
		}
		public PKCS12Attribute_attrValues(int numRecords)
		{
			this.elements = new Asn1OpenType[numRecords];
		}
		public PKCS12Attribute_attrValues(Asn1OpenType[] elements_)
		{
			this.elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implLen_92c = explicitTagging
				 ? MatchTag(buffer, Asn1Tag.SET)
				 : implicitLength;

			ArrayList vec_588 = new ArrayList();
			Asn1BerDecodeContext subBuffer_e55 = new Asn1BerDecodeContext(buffer, implLen_92c);
			Asn1OpenType elem6b3;
			int i_57d = 0; 
			while (!subBuffer_e55.Expired()) {
				elem6b3 = new Asn1OpenType();
				elem6b3.Decode(buffer, true, i_57d);
				vec_588.Add(elem6b3);
			}

			elements = new Asn1OpenType[vec_588.Count]; 
			Asn1Util.ToArray(vec_588, elements); 

			// A length of -9999 came from an indefinite-length SET, whose contents end with an
			// end-of-contents tag that has to be consumed here.
			if (explicitTagging && implLen_92c == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength_d9d = 0;
			int elemLen_36a = 0;

			// elements must be non-null; values are written in their array order, and each open
			// type supplies its own complete encoding.
			for (int i_cc8 = elements.Length - 1; i_cc8 >= 0; i_cc8--) {
				elemLen_36a = elements[i_cc8].Encode (buffer, true);
				totalLength_d9d += elemLen_36a;
			}

			if (explicitTagging)
				totalLength_d9d += buffer.EncodeTagAndLength(Asn1Tag.SET, totalLength_d9d);

			return totalLength_d9d;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			if (elements != null) {
				for (int i_1d = 0; i_1d < elements.Length; i_1d++) {
					String elemName = _varName + "[" + i_1d + "]";
					elements[i_1d].Print(_out, elemName, _level);
				}
			}
		}

	}

} // end namespace pkcs12
