/*
 * Holds a list of DistributionPoint elements and converts it to and from BER as a SEQUENCE OF that
 * must have at least one member. Decode reads elements until the enclosing length is used up and
 * then rejects an empty result. Encode rejects an empty array before writing anything. Equals and
 * GetHashCode both walk the array by index, so the same members in another order are not equal.
 * Print hands each element its own indexed name.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.Collections;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class CRLDistributionPoints: Asn1Type
    {
        static CRLDistributionPoints()
        {
            SetKey2(_ImplicitValues._rtkey);
        }

        /// <summary>
        /// Decode replaces this with a new array sized to the number of decoded elements.
        /// </summary>
        public DistributionPoint[] elements;

        public CRLDistributionPoints()
        {
            elements = null;
        }

        public CRLDistributionPoints(int numRecords)
        {
            elements = new DistributionPoint[numRecords];
        }

        public CRLDistributionPoints(DistributionPoint[] elements_)
        {
            elements = elements_;
        }

        public int getLength(){return elements.Length;}

        public override bool Equals (object obj)
        {
            if (this == obj)
                return true;
            if (!(obj is CRLDistributionPoints))
                return false;

            DistributionPoint[] otherArray = ((CRLDistributionPoints)obj).elements;

            // Two null arrays count as equal, but one null array and one non-null array do not.
            if (elements == null && otherArray != null)
                return false;
            if (elements != null && otherArray == null)
                return false;
            if (elements == null && otherArray == null)
                return true;

            if (elements.Length != otherArray.Length)
                return false;
            for (int ii = 0 ; ii < elements.Length ; ii++)
            {
                // A null entry matches only a null entry at the same index, and each pair of
                // non-null entries is compared with the element's own Equals.
                if (elements[ii] == null && otherArray[ii] != null)
                    return false;
                else if (otherArray[ii] == null && elements[ii] != null)
                    return false;
                else if (otherArray[ii] != null || elements[ii] != null)
                {
                    if (!elements[ii].Equals ((Asn1Type) otherArray[ii]))
                        return false;
                }
            }
            return true;
        }
        
        public override int GetHashCode()
        {
            // Starts at 1 and folds in each non-null element as 31 * result + hash. For element
            // hashes 5 and 7 this gives 31*1+5 = 36, then 31*36+7 = 1123. A null or empty array
            // hashes to 1.
            int result = 1;
            if (elements != null) {
                for (int ii = 0 ; ii < elements.Length ; ii++) {
                    if (elements[ii] != null) {
                        result = 31 * result + elements[ii].GetHashCode ();
                    }
                }
            }
            return result;
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // With explicit tagging the outer SEQUENCE tag is read here and its length becomes the
            // content length. Otherwise the caller has already read the tag and passes the length
            // in.
            int stlen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            ArrayList arrayList = new ArrayList();

            Asn1BerDecodeContext subBuf = new Asn1BerDecodeContext(buffer, stlen);
            DistributionPoint elem;
            int i = 0;
            // The context expires once stlen bytes past its start have been consumed, and each
            // element decoded from the shared buffer moves the loop toward that end.
            while(!subBuf.Expired())
            {
                elem = new DistributionPoint();
                elem.Decode(buffer, true, i);

                arrayList.Add(elem);
            }

            elements = new DistributionPoint[arrayList.Count];
            Asn1Util.ToArray(arrayList, elements);

            // An empty SEQUENCE is read without error but rejected here, after elements has
            // already been set to the empty array.
            if(elements.Length < 1)
            {
                throw(new Asn1ConsVioException("CRLDistributionPoints", elements.Length));
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodeLength = 0;

            if(elements.Length < 1)
            {
                throw(new Asn1ConsVioException("CRLDistributionPoints", elements.Length));
            }

            // Elements are written last to first because the buffer is filled back to front. The
            // SEQUENCE header is then added around the summed content length.
            for(int i = elements.Length - 1 ; i >= 0 ; i--)
            {
                {
                    int sectionLength = elements[i].Encode(buffer, true);
                    encodeLength += sectionLength;
                }
            }

            if(explicitTagging) 
            {
                 encodeLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodeLength);                
            }

            return encodeLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            if(elements != null)
            {
                for(int i = 0 ; i < elements.Length ; i++)
                {
                    // Each element prints under the name plus its index, so the name "crl" gives
                    // "crl.0." and "crl.1.". Elements print at the caller's level, and nothing
                    // prints for a null array.
                    string newVarName = _varName + "." + i + ".";
                    elements[i].Print(_out, newVarName, _level);
                }
            }
        }
    }    
}
