/*
 * Holds a list of DepoASNImza items as a BER SEQUENCE OF. Decode collects items until the bounded
 * context runs out and stores them in a new array. Encode writes them back from last to first so
 * the output keeps index order.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	public class DepoASNImzalar
        : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        public DepoASNImza[] elements;

        static DepoASNImzalar()
        {
            SetKey2(_depoValues._rtkey);
        }

		public DepoASNImzalar()
        {
            elements = null;
        }
	    /// <summary>
	    /// Creates numRecords null slots; each must be set before Encode, which calls Encode on
	    /// every element.
	    /// </summary>
	    public DepoASNImzalar(int numRecords)
	    {
	        elements = new DepoASNImza[numRecords];
	    }
	    public DepoASNImzalar(DepoASNImza[] elements_)
        {
            elements = elements_;
        }
        public int getLength() { return elements.Length; }
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int _aali_elemLen = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            System.Collections.ArrayList _aali_list = new System.Collections.ArrayList();
            Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext _aali_subCtxt = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, _aali_elemLen);
            // Decoding stops once the context has consumed the SEQUENCE length, so empty content
            // yields a zero-length array.
            while (!_aali_subCtxt.Expired())
            {
                DepoASNImza _aali_elem = new DepoASNImza();
                // Each item is decoded with explicit tagging because it keeps its own SEQUENCE tag
                // inside the list.
                _aali_elem.Decode(buffer, true, 0);
                _aali_list.Add(_aali_elem);
            }
            elements = new DepoASNImza[_aali_list.Count];
            Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(_aali_list, elements);
        }

        public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int _aal_totalLen = 0;
            {
                int _aal_len;
                // Going from the last index down is needed because the buffer fills from the end;
                // the first element ends up first in the output.
                for (int _aal_i = elements.Length - 1; _aal_i >= 0; _aal_i--)
                {
                    _aal_len = elements[_aal_i].Encode(buffer, true);
                    _aal_totalLen += _aal_len;
                }
            }
            if (explicitTagging)
            {
                _aal_totalLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, _aal_totalLen);
            }
            return _aal_totalLen;
        }
        /// <summary>
        /// Each item is printed at the same level under a name built from _varName and its index;
        /// nothing is printed when elements is null.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, String _varName, int _level)
        {
            if (elements != null)
            {
                for (int _aal_i = 0; _aal_i < elements.Length; _aal_i++)
                {
                    String _aal_name = _varName + ja.jd.I() + _aal_i.ToString() + ja.jd.i();
                    elements[_aal_i].Print(_out, _aal_name, _level);
                }
            }
        }
    }
}
