/*
 * Models a SEQUENCE of a required object identifier and two optional DirectoryString values held
 * under context tags [0] and [1]. Decode clears all fields through Init, then matches each element
 * in declared order, so absent optional parts stay null. Encode writes the parts in reverse order
 * and wraps the total length in a SEQUENCE tag. Print walks the same fields in declared order and
 * skips the null ones.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
    //
    // Sequence
    //
    public class CommitmentType : Asn1Type
    {
        public Asn1ObjectIdentifier identifier;
        public DirectoryString fieldOfApplication;
        public DirectoryString semantics;

        static CommitmentType()
        {
            SetKey2(_signaturepoliciesValues._rtkey);
        }

        /// <summary>
        /// Starts with every field null, the same state Decode resets to before reading.
        /// </summary>
        public CommitmentType() { Init(); }

        public CommitmentType
        (
            Asn1ObjectIdentifier identifier_,
            DirectoryString fieldOfApplication_,
            DirectoryString semantics_
        )
        {
            this.identifier = identifier_;
            this.fieldOfApplication = fieldOfApplication_;
            this.semantics = semantics_;
        }



        /// <summary>
        /// Only the identifier is set; the two optional strings keep their default null and are
        /// left out when encoding.
        /// </summary>
        public CommitmentType
        (
            int[] identifier_
        )
        {
            this.identifier = new Asn1ObjectIdentifier(identifier_);

        }
        public CommitmentType
        (
            int[] identifier_,
            DirectoryString fieldOfApplication_,
            DirectoryString semantics_
        )
        {
            this.identifier = new Asn1ObjectIdentifier(identifier_);
            this.fieldOfApplication = fieldOfApplication_;
            this.semantics = semantics_;
        }

        public CommitmentType
        (
            Asn1ObjectIdentifier identifier_
        )
        {
            this.identifier = identifier_;
        }

        /// <summary>
        /// Called at the start of Decode so values from an earlier decode never survive into input
        /// that omits them.
        /// </summary>
        public void Init()
        {
            this.identifier = null;
            this.fieldOfApplication = null;
            this.semantics = null;
        }

        public override void Decode
        (
            Asn1BerDecodeBuffer buffer,
            bool explicitTagging,
            int implicitLength
        )
        {
            int len = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            Init();

            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
            IntHolder lenHolder = new IntHolder();

            // Universal primitive tag 6 is the OBJECT IDENTIFIER; without it the SEQUENCE lacks
            // its one required element and decoding fails with a missing-required error.
            if (context.MatchElemTag((short)0, (short)0, 6, lenHolder, false))
            {
                this.identifier = new Asn1ObjectIdentifier();
                this.identifier.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }

            // Context class 0x80 with the constructed bit 0x20 and number 0 marks
            // fieldOfApplication; the DirectoryString inside is decoded with its own tag.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)0, lenHolder, true))
            {
                this.fieldOfApplication = new DirectoryString();
                this.fieldOfApplication.Decode(buffer, true, lenHolder.mValue);
            }

            if (context.MatchElemTag((short)0x80, (short)0x20, (short)1, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.semantics = new DirectoryString();
                this.semantics.Decode(buffer, true, lenHolder.mValue);

                // Compares the bytes the inner value consumed with the length of the [1] wrapper,
                // unless lenHolder holds -9999; a mismatch raises an invalid-length error.
                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

        }

        public override int Encode
        (
            Asn1BerEncodeBuffer buffer,
            bool explicitTagging
        )
        {
            int totalLen = 0;
            int len;

            if (this.semantics != null)
            {
                len = this.semantics.Encode(buffer, true);
                // Example: a 12-byte semantics value gets tag 0xA1 and length 0x0C, so len becomes
                // 14.
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)1, len);

                totalLen += len;

            }

            if (this.fieldOfApplication != null)
            {
                len = this.fieldOfApplication.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)0, len);

                totalLen += len;

            }

            // identifier is written unconditionally and last, so it comes first in the output;
            // Encode expects it to be set.
            len = this.identifier.Encode(buffer, true);
            totalLen += len;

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
            Indent(_out, _level);
            _out.WriteLine(_varName + " ::= SEQUENCE {");

            if (this.identifier != null)
            {
                this.identifier.Print(_out, "identifier", _level + 1);
            }

            if (this.fieldOfApplication != null)
            {
                this.fieldOfApplication.Print(_out, "fieldOfApplication", _level + 1);
            }

            if (this.semantics != null)
            {
                this.semantics.Print(_out, "semantics", _level + 1);
            }


            Indent(_out, _level);
            _out.WriteLine("}");
        } //Print

    } //CommitmentType
}
