/*
 * Holds a SET OF PKCS12Attribute and converts it to and from BER. Decode reads attributes until
 * the SET's length is consumed, then takes an end-of-contents tag if the SET was
 * indefinite-length. Encode writes elements last-first into a buffer that fills back to front, so
 * they appear in array order. It prefixes the SET tag when explicit tagging is requested. Print
 * writes each attribute under an indexed name.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{

	public class _SetOfPKCS12Attribute : Asn1Type
	{
		static _SetOfPKCS12Attribute()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public PKCS12Attribute[] elements;

		public _SetOfPKCS12Attribute()
		{
			this.elements = null;
		}
		public _SetOfPKCS12Attribute(int numRecords)
		{
			this.elements = new PKCS12Attribute[numRecords];
		}
		public _SetOfPKCS12Attribute(PKCS12Attribute[] elements_)
		{
			this.elements = elements_;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implLen_4c2 = explicitTagging
				 ? MatchTag(buffer, Asn1Tag.SET)
				 : implicitLength;

			ArrayList vec_6f8 = new ArrayList();
			Asn1BerDecodeContext subBuffer_ae3 = new Asn1BerDecodeContext(buffer, implLen_4c2);
			PKCS12Attribute eleme5d;
			int i_a91 = 0; 
			// Each PKCS12Attribute matches its own tag; decoding stops when the context says the
			// SET's bytes are consumed.
			while (!subBuffer_ae3.Expired()) {
				eleme5d = new PKCS12Attribute();
				eleme5d.Decode(buffer, true, i_a91);
				vec_6f8.Add(eleme5d);
			}

			elements = new PKCS12Attribute[vec_6f8.Count]; 
			Asn1Util.ToArray(vec_6f8, elements); 

			// -9999 marks an indefinite-length SET, so the end-of-contents tag is consumed.
			if (explicitTagging && implLen_4c2 == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength_d1d = 0;
			int elemLen_f7e = 0;

			// elements must be non-null; an empty array gives a zero-length SET.
			for (int i_7e1 = elements.Length - 1; i_7e1 >= 0; i_7e1--) {
				elemLen_f7e = elements[i_7e1].Encode (buffer, true);
				totalLength_d1d += elemLen_f7e;
			}

			if (explicitTagging)
				totalLength_d1d += buffer.EncodeTagAndLength(Asn1Tag.SET, totalLength_d1d);

			return totalLength_d1d;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			if (elements != null) {
				for (int i_855 = 0; i_855 < elements.Length; i_855++) {
					String elemName = _varName + "[" + i_855 + "]";
					elements[i_855].Print(_out, elemName, _level);
				}
			}
		}
	}

} // end namespace pkcs12
