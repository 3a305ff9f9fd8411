/*
 * Models a SEQUENCE of a required name, a minimum that defaults to 0 under context tag [0], and an
 * optional maximum under [1]; both numbers must be non-negative. Decode first peeks at the next
 * tag to confirm it is one of nine GeneralName alternatives, then matches [0] and [1] in order,
 * rejecting negative numbers. Encode writes maximum, then minimum only when it differs from the
 * default, then the name. A zero minimum is thus left out of the output, and Decode restores it
 * through Init.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
    //
    // Sequence
    //
    public class GeneralSubtree : Asn1Type
    {
        /// <summary>
        /// Trailing underscore because base is a C# keyword.
        /// </summary>
        public GeneralName base_;
        /// <summary>
        /// Set to 0 by Init and by the one-argument constructor; Encode omits it when it equals 0.
        /// </summary>
        public Asn1Integer minimum;
        public Asn1Integer maximum;

        static GeneralSubtree()
        {
            SetKey2(_signaturepoliciesValues._rtkey);
        }

        public GeneralSubtree() { Init(); }

        public GeneralSubtree
        (
            GeneralName base__,
            Asn1Integer minimum_,
            Asn1Integer maximum_
        )
        {
            this.base_ = base__;
            this.minimum = minimum_;
            this.maximum = maximum_;

        }



        /// <summary>
        /// Only the name is given: minimum takes its default 0 and maximum stays null, so Encode
        /// writes just the name.
        /// </summary>
        public GeneralSubtree
        (
            GeneralName base__
        )
        {
            this.base_ = base__;
            this.minimum = new Asn1Integer(0);
        }
        public GeneralSubtree
        (
            GeneralName base__,
            long minimum_,
            long maximum_
        )
        {
            this.base_ = base__;
            this.minimum = new Asn1Integer(minimum_);
            this.maximum = new Asn1Integer(maximum_);
        }

        /// <summary>
        /// Restores defaults before each decode: minimum goes back to 0 because an absent [0] means
        /// zero, and maximum to null because it has no default.
        /// </summary>
        public void Init()
        {
            this.base_ = null;
            this.minimum = new Asn1Integer(0);
            this.maximum = null;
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

            // An empty SEQUENCE cannot hold the required name, so decoding fails at once.
            if (!context.Expired())
            {
                // The name is a choice with no wrapper of its own, so its tag is only peeked here
                // and GeneralName.Decode reads it; any of the nine listed context tags selects
                // that path, and any other tag fails as a missing required element.
                Asn1Tag tag_base_ = buffer.PeekTag();
                if (tag_base_.Equals((short)0x80, (short)0x20, 0) ||
                    tag_base_.Equals((short)0x80, (short)0, 1) ||
                    tag_base_.Equals((short)0x80, (short)0, 2) ||
                    tag_base_.Equals((short)0x80, (short)0x20, 3) ||
                    tag_base_.Equals((short)0x80, (short)0x20, 4) ||
                    tag_base_.Equals((short)0x80, (short)0x20, 5) ||
                    tag_base_.Equals((short)0x80, (short)0, 6) ||
                    tag_base_.Equals((short)0x80, (short)0, 7) ||
                    tag_base_.Equals((short)0x80, (short)0, 8))
                {
                    this.base_ = new GeneralName();
                    this.base_.Decode(buffer, true, lenHolder.mValue);
                }
                else
                {
                    throw new Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);

            }

            if (context.MatchElemTag((short)0x80, (short)0x20, (short)0, lenHolder, true))
            {
                this.minimum = new Asn1Integer();
                ((Asn1Type)this.minimum).Decode(buffer, true, lenHolder.mValue);

                // Enforces the lower bound of zero; a negative minimum raises a constraint
                // violation naming the field.
                if (this.minimum.mValue < 0)
                {
                    throw new Asn1ConsVioException("minimum", this.minimum.mValue);
                }


            }

            if (context.MatchElemTag((short)0x80, (short)0x20, (short)1, lenHolder, true))
            {
                this.maximum = new Asn1Integer();
                ((Asn1Type)this.maximum).Decode(buffer, true, lenHolder.mValue);

                // Same non-negative rule as minimum; maximum stays null when [1] is absent.
                if (this.maximum.mValue < 0)
                {
                    throw new Asn1ConsVioException("maximum", this.maximum.mValue);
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

            if (this.maximum != null)
            {
                // The bound is checked again before writing, so a negative value set by the caller
                // is rejected as well.
                if (this.maximum.mValue < 0)
                {
                    throw new Asn1ConsVioException("maximum", this.maximum.mValue);
                }

                len = this.maximum.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)1, len);

                totalLen += len;

            }

            // Example: with minimum 0 nothing is written for [0]; with minimum 3 the integer is
            // encoded and wrapped in tag 0xA0.
            if (!this.minimum.Equals(0L))
            {
                if (this.minimum.mValue < 0)
                {
                    throw new Asn1ConsVioException("minimum", this.minimum.mValue);
                }

                len = this.minimum.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)0, len);

                totalLen += len;
            }

            // The name goes last into the back-to-front buffer, so it appears first, ahead of the
            // optional [0] and [1] parts.
            len = this.base_.Encode(buffer, true);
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

            if (this.base_ != null)
            {
                this.base_.Print(_out, "base", _level + 1);
            }

            // minimum prints even at its default 0, since Init and Decode leave it non-null.
            if (this.minimum != null)
            {
                this.minimum.Print(_out, "minimum", _level + 1);
            }

            if (this.maximum != null)
            {
                this.maximum.Print(_out, "maximum", _level + 1);
            }


            Indent(_out, _level);
            _out.WriteLine("}");
        } //Print

    } //GeneralSubtree
}
