/*
 * Models a SEQUENCE in which each of the six parts is optional and sits under its own context tag,
 * [0] through [5], in a fixed order. Decode resets all fields with Init and then tries each tag
 * once in ascending order. A part that is absent leaves its field null. Encode mirrors this from
 * [5] down to [0], skipping null fields, and Print lists the present parts in ascending order
 * inside a SEQUENCE block. The static constructor hands the shared runtime key to the base before
 * first use.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
    //
    // Sequence
    //
    public class CommonRules : Asn1Type
    {
        /// <summary>
        /// Each field below maps to one context tag, [0] for this one up to [5] for
        /// signPolExtensions; null means the part is absent.
        /// </summary>
        public SignerAndVerifierRules signerAndVeriferRules;
        public SigningCertTrustCondition signingCertTrustCondition;
        public TimestampTrustCondition timeStampTrustCondition;
        public AttributeTrustCondition attributeTrustCondition;
        public AlgorithmConstraintSet algorithmConstraintSet;
        public SignPolExtensions signPolExtensions;

        static CommonRules()
        {
            SetKey2(_signaturepoliciesValues._rtkey);
        }

        /// <summary>
        /// All parts start absent, so encoding a fresh instance with explicit tagging yields just
        /// an empty SEQUENCE header.
        /// </summary>
        public CommonRules() { Init(); }

        public CommonRules
        (
            SignerAndVerifierRules signerAndVeriferRules_,
            SigningCertTrustCondition signingCertTrustCondition_,
            TimestampTrustCondition timeStampTrustCondition_,
            AttributeTrustCondition attributeTrustCondition_,
            AlgorithmConstraintSet algorithmConstraintSet_,
            SignPolExtensions signPolExtensions_
        )
        {
            this.signerAndVeriferRules = signerAndVeriferRules_;
            this.signingCertTrustCondition = signingCertTrustCondition_;
            this.timeStampTrustCondition = timeStampTrustCondition_;
            this.attributeTrustCondition = attributeTrustCondition_;
            this.algorithmConstraintSet = algorithmConstraintSet_;
            this.signPolExtensions = signPolExtensions_;
        }

        /// <summary>
        /// Decode calls this first, so a reused instance cannot keep a part that the new input
        /// omits.
        /// </summary>
        public void Init()
        {
            this.signerAndVeriferRules = null;
            this.signingCertTrustCondition = null;
            this.timeStampTrustCondition = null;
            this.attributeTrustCondition = null;
            this.algorithmConstraintSet = null;
            this.signPolExtensions = null;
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

            // The context tracks the len bytes of this SEQUENCE; each MatchElemTag call below
            // tests the next tag against the expected one and, on a match, fills lenHolder with
            // the wrapper length.
            Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, len);
            IntHolder lenHolder = new IntHolder();

            // Tag [0]: the constructed context wrapper holds a complete SignerAndVerifierRules
            // with its own tag, hence the inner Decode with explicit tagging.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)0, lenHolder, true))
            {
                // startIndex records the buffer position so the bytes consumed by the inner Decode
                // can be compared with the wrapper length.
                int startIndex = buffer.ByteCount;

                this.signerAndVeriferRules = new SignerAndVerifierRules();
                this.signerAndVeriferRules.Decode(buffer, true, lenHolder.mValue);

                // Example: a [0] wrapper of length 40 whose inner value ends after 38 bytes
                // throws; when lenHolder holds -9999 no comparison is made.
                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

            // Tag [1] holds the signing certificate trust condition, with the same length check as
            // [0].
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)1, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.signingCertTrustCondition = new SigningCertTrustCondition();
                this.signingCertTrustCondition.Decode(buffer, true, lenHolder.mValue);

                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

            // Tag [2] holds the timestamp trust condition, with the same length check.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)2, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.timeStampTrustCondition = new TimestampTrustCondition();
                this.timeStampTrustCondition.Decode(buffer, true, lenHolder.mValue);

                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

            // Tag [3] holds the attribute trust condition, with the same length check.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)3, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.attributeTrustCondition = new AttributeTrustCondition();
                this.attributeTrustCondition.Decode(buffer, true, lenHolder.mValue);

                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

            // Tag [4] holds the algorithm constraint set, with the same length check.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)4, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.algorithmConstraintSet = new AlgorithmConstraintSet();
                this.algorithmConstraintSet.Decode(buffer, true, lenHolder.mValue);

                if (buffer.ByteCount - startIndex != lenHolder.mValue && lenHolder.mValue != -9999)
                {
                    throw new Asn1InvalidLengthException();
                }
            }

            // Tag [5] holds the policy extensions; it is the last part tried, so nothing follows
            // it in this SEQUENCE.
            if (context.MatchElemTag((short)0x80, (short)0x20, (short)5, lenHolder, true))
            {
                int startIndex = buffer.ByteCount;

                this.signPolExtensions = new SignPolExtensions();
                this.signPolExtensions.Decode(buffer, true, lenHolder.mValue);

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

            // Parts are written from [5] down to [0] because the buffer fills back to front; the
            // resulting bytes list them in ascending tag order, as Decode expects.
            if (this.signPolExtensions != null)
            {
                len = this.signPolExtensions.Encode(buffer, true);
                // Example: a 10-byte extensions value gets tag 0xA5 and length 0x0A, giving len
                // 12; if this is the only part and tagging is explicit, the SEQUENCE header adds 2
                // more for a return of 14.
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)5, len);

                totalLen += len;

            }

            if (this.algorithmConstraintSet != null)
            {
                len = this.algorithmConstraintSet.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)4, len);

                totalLen += len;

            }

            if (this.attributeTrustCondition != null)
            {
                len = this.attributeTrustCondition.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)3, len);

                totalLen += len;

            }

            if (this.timeStampTrustCondition != null)
            {
                len = this.timeStampTrustCondition.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)2, len);

                totalLen += len;

            }

            if (this.signingCertTrustCondition != null)
            {
                len = this.signingCertTrustCondition.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)1, len);

                totalLen += len;

            }

            if (this.signerAndVeriferRules != null)
            {
                len = this.signerAndVeriferRules.Encode(buffer, true);
                len += buffer.EncodeTagAndLength((short)0x80, (short)0x20, (short)0, len);

                totalLen += len;

            }

            // With explicitTagging false only the parts are written, and the caller supplies the
            // outer tag.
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
            // Present parts print one level deeper than this header, in tag order, each under its
            // field name.
            Indent(_out, _level);
            _out.WriteLine(_varName + " ::= SEQUENCE {");

            if (this.signerAndVeriferRules != null)
            {
                this.signerAndVeriferRules.Print(_out, "signerAndVeriferRules", _level + 1);
            }

            if (this.signingCertTrustCondition != null)
            {
                this.signingCertTrustCondition.Print(_out, "signingCertTrustCondition", _level + 1);
            }

            if (this.timeStampTrustCondition != null)
            {
                this.timeStampTrustCondition.Print(_out, "timeStampTrustCondition", _level + 1);
            }

            if (this.attributeTrustCondition != null)
            {
                this.attributeTrustCondition.Print(_out, "attributeTrustCondition", _level + 1);
            }

            if (this.algorithmConstraintSet != null)
            {
                this.algorithmConstraintSet.Print(_out, "algorithmConstraintSet", _level + 1);
            }

            if (this.signPolExtensions != null)
            {
                this.signPolExtensions.Print(_out, "signPolExtensions", _level + 1);
            }


            Indent(_out, _level);
            _out.WriteLine("}");
        } //Print

    } // CommonRules
}
