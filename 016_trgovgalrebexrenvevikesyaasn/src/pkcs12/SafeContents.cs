/*
 * Holds a PKCS#12 SafeContents value as a SEQUENCE OF SafeBag, keeping bag order as read. Decode
 * reads bags until the SEQUENCE's length is consumed and handles an indefinite-length end marker.
 * Encode writes bags last-first into a buffer that fills back to front, so the output keeps array
 * order, and then adds the SEQUENCE tag when asked.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{

	public class SafeContents : Asn1Type
	{
		static SafeContents()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public SafeBag[] elements;

		public SafeContents()
		{
			this.elements = null;
		}
		public SafeContents(int numRecords)
		{
			this.elements = new SafeBag[numRecords];
		}
		public SafeContents(SafeBag[] elements_)
		{
			this.elements = elements_;
		}

        /// <summary>
        /// Throws when elements is null, as it is after the parameterless constructor and before
        /// Decode.
        /// </summary>
        public int getLength()
        {
            return elements.Length;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int implLen_129 = explicitTagging
				 ? MatchTag(buffer, Asn1Tag.SEQUENCE)
				 : implicitLength;

			ArrayList vec_858 = new ArrayList();
			Asn1BerDecodeContext subBuffer_e79 = new Asn1BerDecodeContext(buffer, implLen_129);
			SafeBag elem5f1;
			int i_48a = 0; 
			// Each SafeBag matches its own tag; the loop stops when the context reports that the
			// SEQUENCE's bytes are used up.
			while (!subBuffer_e79.Expired()) {
				elem5f1 = new SafeBag();
				elem5f1.Decode(buffer, true, i_48a);
				vec_858.Add(elem5f1);
			}

			elements = new SafeBag[vec_858.Count]; 
			Asn1Util.ToArray(vec_858, elements); 

			// -9999 marks an indefinite-length SEQUENCE, so its end-of-contents tag is consumed.
			if (explicitTagging && implLen_129 == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLength_30c = 0;
			int elemLen_9c2 = 0;

			// elements must be non-null; an empty array encodes as a zero-length SEQUENCE.
			for (int i_d5f = elements.Length - 1; i_d5f >= 0; i_d5f--) {
				elemLen_9c2 = elements[i_d5f].Encode (buffer, true);
				totalLength_30c += elemLen_9c2;
			}

			if (explicitTagging)
				totalLength_30c += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength_30c);

			return totalLength_30c;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			if (elements != null) {
				for (int i_13b = 0; i_13b < elements.Length; i_13b++) {
					String elemName = _varName + "[" + i_13b + "]";
					elements[i_13b].Print(_out, elemName, _level);
				}
			}
		}

	}

} // end namespace pkcs12
