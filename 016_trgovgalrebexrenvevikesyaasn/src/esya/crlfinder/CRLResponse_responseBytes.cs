/*
 * Holds a list of OCTET STRING values as a BER SEQUENCE OF. Decode reads them until the bounded
 * context is used up, and Encode writes them from last to first so the output keeps index order.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
	public class CRLResponse_responseBytes
        : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        /// <summary>
        /// Null after the default constructor; getLength and Encode need it set.
        /// </summary>
        public Com.Objsys.Asn1.Runtime.Asn1OctetString[] elements;

        static CRLResponse_responseBytes()
        {
            SetKey2(_crlfinderValues._rtkey);
        }

		public CRLResponse_responseBytes()
        {
            elements = null;
        }
	    /// <summary>
	    /// Creates numRecords null slots that must be filled before Encode.
	    /// </summary>
	    public CRLResponse_responseBytes(int numRecords)
	    {
	        elements = new Com.Objsys.Asn1.Runtime.Asn1OctetString[numRecords];
	    }
	    public CRLResponse_responseBytes(Com.Objsys.Asn1.Runtime.Asn1OctetString[] elements_)
        {
            elements = elements_;
        }
        public int getLength() { return elements.Length; }
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int elemLen =
                explicitTagging
                    ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE)
                    : implicitLength;
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext subCtxt =
            new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, elemLen);
            // Each octet string is decoded with explicit tagging, so it must carry its own
            // universal OCTET STRING tag; empty SEQUENCE content yields a zero-length array.
            while (!subCtxt.Expired())
            {
                Com.Objsys.Asn1.Runtime.Asn1OctetString elem_ = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                elem_.Decode(buffer, true, 0);
                list.Add(elem_);
            }
            elements = new Com.Objsys.Asn1.Runtime.Asn1OctetString[list.Count];
            Com.Objsys.Asn1.Runtime.Asn1Util.ToArray(list, elements);
        }

        public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int _aal_totalLen = 0;
            {
                int _aal_len;
                // Reverse order is needed because the buffer fills from the end; two strings of 3
                // and 5 bytes each gain a one-byte tag and a one-byte length, adding 5 and 7 for a
                // total of 12 before the optional SEQUENCE header.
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
        /// Each element is printed at the caller's level under a name built from _varName and its
        /// index.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, String _varName, int _level)
        {
            if (elements != null)
            {
                for (int _aal_i = 0; _aal_i < elements.Length; _aal_i++)
                {
                    String elem_name = _varName + ja.jd.I() + _aal_i.ToString() + ja.jd.i();
                    elements[_aal_i].Print(_out, elem_name, _level);
                }
            }
        }
    }
}
