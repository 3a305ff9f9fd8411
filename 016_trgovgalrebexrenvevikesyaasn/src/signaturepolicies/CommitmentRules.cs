/*
 * Holds a BER-encoded SEQUENCE OF CommitmentRule as a plain array. Decode reads elements one by
 * one until the enclosing length is used up. Encode writes them back under one SEQUENCE tag. The
 * static constructor hands the shared runtime key to the base before any instance is used; Decode
 * replaces the whole array, while Encode and getLength read it as it stands.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
    //
    // Sequence of
    //
    public class CommitmentRules : Asn1Type
    {
        public CommitmentRule[] elements;

        static CommitmentRules()
        {
            SetKey2(_signaturepoliciesValues._rtkey);
        }

        /// <summary>
        /// Leaves elements null until Decode or the caller fills it.
        /// </summary>
        public CommitmentRules() { this.elements = null; }

        /// <summary>
        /// Allocates numRecords slots, each null until the caller assigns it.
        /// </summary>
        public CommitmentRules(int numRecords) { this.elements = new CommitmentRule[numRecords]; }

        public CommitmentRules(CommitmentRule[] elements_) { this.elements = elements_; }

        public int getLength() { return this.elements.Length; }

        public override void Decode
        (
            Asn1BerDecodeBuffer buffer,
            bool explicitTagging,
            int implicitLength
        )
        {
            int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            System.Collections.ArrayList list = new System.Collections.ArrayList();

            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);

            // Each CommitmentRule carries its own tag and length, so the loop stops once the len
            // bytes of this SEQUENCE are consumed; an empty SEQUENCE yields a zero-length array.
            while (!context.Expired())
            {
                CommitmentRule element = new CommitmentRule();
                element.Decode(buffer, true, 0);
                list.Add(element);
            }

            this.elements = new CommitmentRule[list.Count];
            Asn1Util.ToArray(list, this.elements);

        }

        public override int Encode
        (
            Asn1BerEncodeBuffer buffer,
            bool explicitTagging
        )
        {
            int totalLen = 0;
            int len;
            int i;

            // Walks from last to first because the encode buffer is filled back to front, so
            // element 0 ends up first in the output.
            for (i = this.elements.Length - 1; i >= 0; i--)
            {
                len = this.elements[i].Encode(buffer, true);
                totalLen += len;
            }

            // Example: two rules of 20 and 30 bytes give totalLen 50; a one-byte tag and one-byte
            // short-form length make the return 52.
            if (explicitTagging)
            {
                totalLen += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLen);
            }

            return totalLen;
        }

        public override void Print
        (
            System.IO.TextWriter _out,
            string _varName,
            int _level
        )
        {
            {
                if (this.elements != null)
                {
                    for (int i = 0; i < this.elements.Length; i++)
                    {
                        string varName = _varName + "[" + i + "]";
                        this.elements[i].Print(_out, varName, _level);
                    }
                }
            }
        } //Print
    } // CommitmentRules
}
