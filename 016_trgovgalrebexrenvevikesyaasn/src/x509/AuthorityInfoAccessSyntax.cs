/*
 * Represents a non-empty list of AccessDescription entries and converts it to and from a BER
 * SEQUENCE OF. Decode reads entries until the enclosing length is used up, then rejects an empty
 * list. Encode rejects an empty list before writing anything and emits entries from last to first,
 * so they come out in array order. Equality and hashing go element by element, and Print writes
 * each entry under an indexed name.
 */
using System;
using System.Collections;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class AuthorityInfoAccessSyntax : Asn1Type
    {
        static AuthorityInfoAccessSyntax()
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ImplicitValues._rtkey);
        }


        /// <summary>
        /// Null until set by a constructor or by Decode; getLength and Encode need it non-null.
        /// </summary>
        public AccessDescription[] elements;



        public AuthorityInfoAccessSyntax()
        {
            this.elements = null;
        }

        /// <summary>
        /// Allocates numRecords null slots, which the caller must fill before encoding.
        /// </summary>
        public AuthorityInfoAccessSyntax(int numRecords)
        {
            this.elements = new AccessDescription[numRecords];
        }

        public AuthorityInfoAccessSyntax(AccessDescription[] elements_)
        {
            this.elements = elements_;
        }


        public int getLength()
        {
            return elements.Length;
        }


        /// <summary>
        /// The arrays match when both are null, or when they have the same length and each position
        /// holds null on both sides or entries that are equal.
        /// </summary>
        public override bool Equals(System.Object obj)
        {
            if (this == obj)
                return true;
            if (!(obj is AuthorityInfoAccessSyntax))
                return false;
            AccessDescription[] other = ((AuthorityInfoAccessSyntax)obj).elements;


            if (this.elements == null && other != null) return false;
            if (this.elements != null && other == null) return false;
            if (this.elements == null && other == null) return true;

            if (elements.Length != other.Length) return false;

            for (int i = 0; i < elements.Length; i++)
            {
                if (elements[i] == null && other[i] != null) return false;
                if (other[i] == null && elements[i] != null) return false;

                if (other[i] == null && elements[i] == null) continue;

                if (!elements[i].Equals((Asn1Type)other[i])) return false;
            }



            return true;
        }

        /// <summary>
        /// Null entries are skipped. A null or empty array hashes to 1, and an array holding a
        /// single entry e hashes to 31 + e.GetHashCode().
        /// </summary>
        public override int GetHashCode()
        {
            int result = 1;

            if (this.elements != null)
            {
                for (int i = 0; i < this.elements.Length; i++)
                {
                    if (this.elements[i] != null)
                        result = 31 * result + this.elements[i].GetHashCode();
                }
            }

            return result;
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int encodingLength = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            ArrayList elementList = new System.Collections.ArrayList();
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, encodingLength);
            int elmt_num = 0;
            // Each pass decodes one complete AccessDescription, tag included. The context reports
            // expiry once the bytes counted by encodingLength have been consumed.
            while (!context.Expired())
            {
                AccessDescription element;
                element = new AccessDescription();
                element.Decode(buffer, true, elmt_num);

                elementList.Add(element);
            }

            // The list is copied into a typed array of exactly its size before the size check. On
            // empty input, elements is therefore left as an empty array when the exception is
            // thrown.
            this.elements = new AccessDescription[elementList.Count];
            Asn1Util.ToArray(elementList, this.elements);

            if (this.elements.Length < 1)
                throw new Asn1ConsVioException("SEQUENCE SIZE" + "(" + "1..MAX" + ")", this.elements.Length);
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodedByteCount = 0;
            int encodedLength;

            // SIZE(1..MAX) means zero entries is a constraint violation, checked here on encode as
            // well as on decode.
            if (this.elements.Length < 1)
                throw new Asn1ConsVioException("SEQUENCE SIZE" + "(" + "1..MAX" + ")", this.elements.Length);
            // Walks backwards because the buffer is filled from the end. For entries [a, b], b is
            // written first, so a comes first in the output.
            for (int i = this.elements.Length - 1; i >= 0; i--)
            {
                encodedLength = this.elements[i].Encode(buffer, true);
                encodedByteCount += encodedLength;
            }

            if (explicitTagging)
            {
                encodedByteCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, encodedByteCount);
            }
            return encodedByteCount;
        }


        /// <summary>
        /// Prints no enclosing braces; the entries appear at the caller's level as name[0], name[1]
        /// and so on.
        /// </summary>
        public override void Print(TextWriter _out, System.String _varName, int _level)
        {
            if (this.elements != null)
            {
                for (int i = 0; i < this.elements.Length; i++)
                {
                    string elmt_name = _varName + "[" + i.ToString() + "]";
                    this.elements[i].Print(_out, elmt_name, _level);
                }
            }
        }
    }
}
