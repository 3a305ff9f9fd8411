/*
 * Holds a list of GeneralSubtree values as an ASN.1 SEQUENCE OF and converts it to and from BER.
 * Decode reads elements one after another until the sequence content is used up, then copies them
 * into the array. Encode writes them in reverse order and adds the SEQUENCE tag and length
 * afterwards when explicit tagging is requested. Both directions reject a list with fewer than one
 * element. Equals and GetHashCode work entry by entry, with a null array and null entries handled
 * as values of their own.
 */
using System;
using Com.Objsys.Asn1.Runtime;


namespace tr.gov.galrebex.renvevik.esya.asn.x509
{


    public class GeneralSubtrees : Asn1Type
    {

        /// <summary>
        /// Null until a sized or array constructor sets it or Decode fills it; getLength and Encode
        /// dereference it, so it must be set before they are called.
        /// </summary>
        public GeneralSubtree[] elements;


        static GeneralSubtrees()
        {
            SetKey2(_ImplicitValues._rtkey);
        } 
        public GeneralSubtrees()
        {
            elements = null;
        }


        /// <summary>
        /// Allocates numRecords null slots; each one must be filled before Encode, which calls
        /// Encode on every entry.
        /// </summary>
        public GeneralSubtrees(int numRecords)
        {
            elements = new GeneralSubtree[numRecords];
        }


        /// <summary>
        /// Keeps the caller's array itself rather than a copy, so later changes to that array show
        /// up here.
        /// </summary>
        public GeneralSubtrees(GeneralSubtree[] elements_)
        {
            elements = elements_;
        }


        public int getLength()
        {
            return elements.Length;
        }

        public override bool Equals(object obj)
        {

            if (this == obj)
            {
                return true;
            }

            if (!(obj is GeneralSubtrees))
            {
                return false;
            }

            GeneralSubtree[] target = ((GeneralSubtrees)obj).elements;
            if (elements == null && target != null)
            {
                return false;
            }
            else if (elements != null && target == null)
            {
                return false;
            }

            if (elements == null && target == null)
            {
                return true;
            }
            else
            {

                if (elements.Length != target.Length)
                {
                    return false;
                }

                for (int i = 0; i < elements.Length; i++)
                {
                    if (elements[i] == null && target[i] != null)
                    {
                        return false;
                    }
                    else if (target[i] == null && elements[i] != null)
                    {
                        return false;
                    }

                    // Because of the null checks above, this branch runs only when both entries
                    // are non-null.
                    if (target[i] != null || elements[i] != null)
                    {
                        if (!elements[i].Equals((Asn1Type)target[i]))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }


        public override int GetHashCode()
        {
            // Example: entries hashing to 5 and 7 give 31*1+5 = 36, then 31*36+7 = 1123; null
            // entries are skipped.
            int result = 1;

            if (elements != null)
            {
                for (int i = 0; i < elements.Length; i++)
                {
                    if (elements[i] != null)
                        result = 31 * result + elements[i].GetHashCode();
                }
            }

            return result;
        }


        public override void Decode(Asn1BerDecodeBuffer buffer, bool
explicitTagging, int implicitLength)
        {


            // With explicit tagging, the SEQUENCE tag is matched and its length read; otherwise
            // the caller supplies the content length.
            int len = (explicitTagging) ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;



            System.Collections.ArrayList list_ = new System.Collections.ArrayList();
            Asn1BerDecodeContext subBuffer = new Asn1BerDecodeContext(buffer, len);
            GeneralSubtree val_ = null;
            int vlen_ = 0;

            while (!subBuffer.Expired())
            {



                val_ = new GeneralSubtree();
                // Each element is decoded with explicit tagging, so it reads its own tag and
                // length, and the zero passed as length is not used as a size.
                val_.Decode(buffer, true, vlen_);

                list_.Add(val_);

            }

            this.elements = new GeneralSubtree[list_.Count];
            Asn1Util.ToArray(list_, this.elements);


            // A SEQUENCE that holds no elements is rejected only after decoding it, matching the
            // check Encode makes before writing.
            if (this.elements.Length < 1)
            {
                throw new Asn1ConsVioException(ja.jd.h(), this.elements.Length);
            }


        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool
explicitTagging)
        {

            int totalBytes = 0;

            if (elements.Length < 1)
            {
                throw new Asn1ConsVioException(ja.jd.h(), this.elements.Length);
            }

            // Elements are written last to first and the tag and length after them, so the buffer
            // builds its output from the end and the bytes come out in order.
            for (int i = elements.Length - 1; i >= 0; i--)
            {

                int enc_bytes = elements[i].Encode(buffer, true);
                totalBytes += enc_bytes;

            }

            if (explicitTagging)
            {
                totalBytes += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytes);
            }


            return totalBytes;
        }

        public override void Print(System.IO.TextWriter _out, string _varName, int _level)
        {
            if (elements != null)
            {

                for (int i = 0; i < elements.Length; i++)
                {
                    string indexedVarName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
                    elements[i].Print(_out, indexedVarName, _level);
                }
            }
        }

    }
}
