/*
 * Represents an enumerated value restricted to the six codes 0 to 5. Each code has a static
 * accessor that creates its instance on first call and returns that same object afterward. ValueOf
 * maps an integer to those shared instances. Decode and Encode reject any other code with an
 * invalid-enum error, so only values in range are read or written. ToString and Print render the
 * code under its name.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
    //
    // Enumerated
    //
    public class EnuRevReq : Asn1Enumerated
    {
        /// <summary>
        /// Cached instances, one per code, created lazily by the accessors below.
        /// </summary>
        private static EnuRevReq clrCheck_;
        private static EnuRevReq ocspCheck_;
        private static EnuRevReq bothCheck_;
        private static EnuRevReq eitherCheck_;
        private static EnuRevReq noCheck_;
        private static EnuRevReq other_;

        static EnuRevReq()
        {
            SetKey2(_signaturepoliciesValues._rtkey);
        }

        /// <summary>
        /// Protected, so outside code obtains values through the accessors or ValueOf rather than
        /// building arbitrary codes.
        /// </summary>
        protected EnuRevReq(int value_) : base(value_) { }

        /// <summary>
        /// Example: clrCheck() returns the object holding 0, and every later call returns that same
        /// reference.
        /// </summary>
        public static EnuRevReq clrCheck()
        {
            if (clrCheck_ == null)
            {
                clrCheck_ = new EnuRevReq(0);
            }

            return clrCheck_;
        }

        public static EnuRevReq ocspCheck()
        {
            if (ocspCheck_ == null)
            {
                ocspCheck_ = new EnuRevReq(1);
            }

            return ocspCheck_;
        }

        public static EnuRevReq bothCheck()
        {
            if (bothCheck_ == null)
            {
                bothCheck_ = new EnuRevReq(2);
            }

            return bothCheck_;
        }

        public static EnuRevReq eitherCheck()
        {
            if (eitherCheck_ == null)
            {
                eitherCheck_ = new EnuRevReq(3);
            }

            return eitherCheck_;
        }

        public static EnuRevReq noCheck()
        {
            if (noCheck_ == null)
            {
                noCheck_ = new EnuRevReq(4);
            }

            return noCheck_;
        }

        public static EnuRevReq other()
        {
            if (other_ == null)
            {
                other_ = new EnuRevReq(5);
            }

            return other_;
        }

        /// <summary>
        /// Example: ValueOf(3) returns the eitherCheck instance, while ValueOf(6) or ValueOf(-1)
        /// throws Asn1InvalidEnumException.
        /// </summary>
        public static EnuRevReq ValueOf(int _value)
        {
            switch (_value)
            {
                case 0: return clrCheck();
                case 1: return ocspCheck();
                case 2: return bothCheck();
                case 3: return eitherCheck();
                case 4: return noCheck();
                case 5: return other();
                default:
                    throw new Asn1InvalidEnumException(_value);
            }
        }

        public override void Decode
        (
            Asn1BerDecodeBuffer buffer,
            bool explicitTagging,
            int implicitLength
        )
        {
            // The base reads the integer first; the range check follows, so a decoded code outside
            // 0 to 5 raises an error after being read.
            base.Decode(buffer, explicitTagging, implicitLength);

            if (this.mValue != 0
                && this.mValue != 1
                && this.mValue != 2
                && this.mValue != 3
                && this.mValue != 4
                && this.mValue != 5)
            {
                throw new Asn1InvalidEnumException(this.mValue);
            }

        }

        public override int Encode
        (
            Asn1BerEncodeBuffer buffer,
            bool explicitTagging
        )
        {
            // Checked before anything is written, so an out-of-range value throws with nothing
            // added to the buffer.
            if (this.mValue != 0
                && this.mValue != 1
                && this.mValue != 2
                && this.mValue != 3
                && this.mValue != 4
                && this.mValue != 5)
            {
                throw new Asn1InvalidEnumException(this.mValue);
            }
            return base.Encode(buffer, explicitTagging);

        }


        /// <summary>
        /// Codes outside 0 to 5 render as "&lt;UnknownEnum&gt;" instead of throwing.
        /// </summary>
        public override String ToString()
        {
            switch (this.mValue)
            {
                case 0: return "clrCheck";
                case 1: return "ocspCheck";
                case 2: return "bothCheck";
                case 3: return "eitherCheck";
                case 4: return "noCheck";
                case 5: return "other";
                default:
                    return "<UnknownEnum>";
            }
        }

        public override void Print
        (
            System.IO.TextWriter _out,
            string _varName,
            int _level
        )
        {
            this.Indent(_out, _level);
            // One line: indentation, the variable name, then the symbolic name from ToString.
            _out.WriteLine(_varName + " ::= " + this.ToString());
        } //Print

    }  // EnuRevReq
}
