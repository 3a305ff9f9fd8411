/*
 * Holds a SEQUENCE OF Attribute as an array and converts it to and from BER, requiring at least
 * one element in each direction. Decode reads Attribute elements until the sequence content is
 * used up and then copies them into the array. Encode writes elements last to first and then adds
 * the SEQUENCE header when explicit tagging is requested. Equals and GetHashCode work element by
 * element, and Print hands each element its indexed name.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{

    /**
     * <p>
     * This class represents the ASN.1 type <CODE>SubjectDirectoryAttributes</CODE> 
     * which is defined as follows:
     * </p>
     * <pre>
     * SubjectDirectoryAttributes ::= SEQUENCE OF Attribute </pre>
     * <p>
     * ASN.1 is defined in ITU-T X.208.
     * </p>
     */
    public class SubjectDirectoryAttributes : Asn1Type{
        public Attribute[] elements;
        static SubjectDirectoryAttributes ()
        {
            Asn1Type.SetKey2(_ImplicitValues._rtkey);
        }

        public SubjectDirectoryAttributes()
        {
            this.elements = null;
        }
        public SubjectDirectoryAttributes(int numRecords)
        {
            this.elements = new Attribute[numRecords];
        }
        public SubjectDirectoryAttributes(Attribute[] elements_)
        {
            this.elements = elements_;
        }
        /// <summary>
        /// The parameterless constructor leaves elements null, so set elements before calling this.
        /// </summary>
        public int getLength(){
            return this.elements.Length;
        }
        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            if (!(obj is SubjectDirectoryAttributes))
                return false;
            Attribute[] other = ((SubjectDirectoryAttributes)obj).elements;
            if (elements == null && other != null)
                return false;
            if (elements != null && other == null)
                return false;
            if (elements == null && other == null)
                return true;
            if (this.elements.Length != other.Length)
                return false;
            for (int _i = 0; _i < this.elements.Length; _i++) {
                if (this.elements[_i] == null && other[_i] != null)
                  return false;
                if (other[_i] == null && this.elements[_i] != null)
                  return false;
                // Earlier checks have already returned when only one side is null, so this branch
                // runs only when both are non-null.
                if (this.elements[_i] != null || other[_i] != null) {
                  if (!this.elements[_i].Equals(other[_i]))
                    return false;
                }
            }
            return true;
        }
        public override int GetHashCode() {
            int _hashCode = 1;
            if (elements != null) {
                for (int _i = 0; _i < this.elements.Length; _i++) {
                  // Null elements are skipped, so [null, a] hashes the same as [a]; for element
                  // hashes 5 and 7 the result is 31*(31*1+5)+7 = 1123.
                  if (this.elements[_i] != null)
                    _hashCode = 31 * _hashCode + this.elements[_i].GetHashCode();
                }
            }
            return _hashCode;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,
            int implicitLength)
        {
            int elmtsLen1;

            if (explicitTagging) {
                // MatchTag consumes the SEQUENCE tag and length and returns the content length
                // that limits the element loop below.
                elmtsLen1 = Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE);
            }
            else elmtsLen1 = implicitLength;

            ArrayList list = new ArrayList();
            Asn1BerDecodeContext _context;
            _context = new Asn1BerDecodeContext(buffer, elmtsLen1);

            Attribute element;
            int _cnt;
            _cnt = 0;
            // The context expires once elmtsLen1 bytes past its start have been consumed, so each
            // Attribute decode must move the buffer forward.
            while (!_context.Expired()) {
                element = new Attribute();
                element.Decode(buffer, true, _cnt);
                list.Add(element);
            }
            
            this.elements = new Attribute[list.Count];
            Asn1Util.ToArray(list, this.elements);
            // An empty sequence is decoded in full before being rejected, so the array is already
            // replaced when this throws.
            if (this.elements.Length < 1) {
                throw new Asn1ConsVioException(Asn1ConsVioException.C.PDU_SIZE_LOW,
                          (long)this.elements.Length);
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging){
            int encodingLength = 0;  /* bytes to be encoded */
            int encLen2;    /* length of an encoded element */

            if (this.elements.Length < 1) {
                throw new Asn1ConsVioException(Asn1ConsVioException.C.PDU_SIZE_LOW,
                          (long)this.elements.Length);
            }
            {
              // Elements go in reverse order so they come out in forward order in a buffer built
              // from the end.
              for (int _i1 = this.elements.Length - 1; _i1 >= 0; _i1--) {
                encLen2 = this.elements[_i1].Encode(buffer, true);
                encodingLength += encLen2;
              }
            }
            if (explicitTagging) {
                // The header's length covers the summed element bytes, and the returned total
                // includes the header.
                encodingLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE,encodingLength);
            }
            return encodingLength;
        }

        public override void  Print(TextWriter _out, string _varName, int _level){
            if (this.elements != null) {
                for (int _i = 0; _i < this.elements.Length; _i++) {
                    string _s = _varName + ".elements" + "[" + _i + "]";
                    this.elements[_i].Print(_out, _s, _level);
                }
            }
        }
    }
} //namespace
