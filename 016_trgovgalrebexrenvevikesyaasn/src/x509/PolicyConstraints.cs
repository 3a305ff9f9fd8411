/*
 * Holds two optional non-negative integers and converts them to and from BER as a SEQUENCE whose
 * members carry implicit context tags [0] and [1]. Decode resets both fields through Init, then
 * fills each only when its tag appears. Encode writes them in reverse into the buffer so they come
 * out in tag order. Both directions reject negative values with Asn1ConsVioException. Equals and
 * GetHashCode compare the two fields with null treated as a value, and Print dumps whichever are
 * set.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class PolicyConstraints : Asn1Type
    {
	 /// <summary>
	 /// Carried under context tag [0]; null means absent, and only values of zero or more pass
	 /// Encode and Decode.
	 /// </summary>
	 public Asn1Integer requireExplicitPolicy;
	 public Asn1Integer inhibitPolicyMapping;

        static PolicyConstraints() { Asn1Type.SetKey2(_ImplicitValues._rtkey); }


        public PolicyConstraints()
        {
            Init();
        }

        public PolicyConstraints(Asn1Integer requireExplicitPolicy_, 
			Asn1Integer inhibitPolicyMapping_)
        {
            requireExplicitPolicy = requireExplicitPolicy_;
            inhibitPolicyMapping = inhibitPolicyMapping_;
        }

        /// <summary>
        /// The values are wrapped without a range check, so a negative one is only rejected later,
        /// when Encode runs.
        /// </summary>
        public PolicyConstraints(long requireExplicitPolicy_, long inhibitPolicyMapping_)
        {
            requireExplicitPolicy = new Asn1Integer(requireExplicitPolicy_);
            inhibitPolicyMapping = new Asn1Integer(inhibitPolicyMapping_);
        }

        /// <summary>
        /// Decode calls this first so a field whose tag is missing from the input stays null rather
        /// than keeping an earlier value.
        /// </summary>
        public void Init()
        {
            requireExplicitPolicy = null;
            inhibitPolicyMapping = null;
        }

        /// <summary>
        /// Two nulls count as equal; a null on one side and a value on the other does not.
        /// </summary>
        public override bool Equals(Object obj)
        {
            if (this == obj) return true;

            if (!(obj is PolicyConstraints)) return false;
            PolicyConstraints x_ = (PolicyConstraints)obj;
            if (requireExplicitPolicy == null)
            {
                if (x_.requireExplicitPolicy != null) return false;
            }
            else
                if (!requireExplicitPolicy.Equals(x_.requireExplicitPolicy))
                    return false;
            if (inhibitPolicyMapping == null)
            {
                if (x_.inhibitPolicyMapping != null) return false;
            }
            else
                if (!inhibitPolicyMapping.Equals(x_.inhibitPolicyMapping))
                    return false;
            return true;
        }

        /// <summary>
        /// A null field is skipped rather than mixed in, so both null gives 1, and with only the
        /// first field set to hash h the result is 31 + h.
        /// </summary>
        public override int GetHashCode()
        {
            int hash_ = 1;
            if (requireExplicitPolicy != null)
            {
                hash_ = 31 * hash_ + requireExplicitPolicy.GetHashCode();
            }
            if (inhibitPolicyMapping != null)
            {
                hash_ = 31 * hash_ + inhibitPolicyMapping.GetHashCode();
            }
            return hash_;
        }

        public override void Decode(
            Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {

            // With explicitTagging the SEQUENCE tag is matched here and its length used; otherwise
            // the caller passes the content length in.
            int totalLength = explicitTagging
              ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            Init();
            Asn1BerDecodeContext context =
              new Asn1BerDecodeContext(buffer, totalLength);
            IntHolder lenHolder = new IntHolder();
            // Class 0x80 is context-specific, 0x00 primitive, number 0; the integer then decodes
            // its content implicitly with the matched length. No match leaves the field null.
            if (context.MatchElemTag(0x80, 0x00, 0, lenHolder, true))
            {

                requireExplicitPolicy = new Asn1Integer();
                requireExplicitPolicy.Decode(buffer, false, lenHolder.mValue);

                // A decoded negative value breaks the constraint and throws instead of being kept.
                if (requireExplicitPolicy.mValue < 0)
                {
                    throw new Asn1ConsVioException(
						ja.jd.Bp(),
						requireExplicitPolicy.mValue);
                }
            }
            // Tag [1] is only tried after [0], so the members are accepted only in that order.
            if (context.MatchElemTag(0x80, 0x00, 1, lenHolder, true))
            {

                inhibitPolicyMapping = new Asn1Integer();
                inhibitPolicyMapping.Decode(buffer, false, lenHolder.mValue);

                if (inhibitPolicyMapping.mValue < 0)
                {
                    throw new Asn1ConsVioException(
						ja.jd.BQ(),
						inhibitPolicyMapping.mValue);
                }
            }
        }
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {

            int encodedLength = 0;
            int elemLength;

            // The last member is written first because the buffer fills from the end, which leaves
            // [0] ahead of [1] in the output.
            if (inhibitPolicyMapping != null)
            {

                if (inhibitPolicyMapping.mValue < 0)
                {
                    throw new Asn1ConsVioException(
						ja.jd.BQ(),
						inhibitPolicyMapping.mValue);
                }

                elemLength = inhibitPolicyMapping.Encode(buffer, false);

                // Adds the implicit [1] tag and length header in front of the integer content;
                // elemLength counts both.
                elemLength += 
					buffer.EncodeTagAndLength(0x80, 0x00, 1, elemLength);
                encodedLength += elemLength;
            }
            // Worked case: only requireExplicitPolicy = 0 gives 80 01 00 (3 bytes), then the
            // SEQUENCE header 30 03, for 5 in all.
            if (requireExplicitPolicy != null)
            {

                if (requireExplicitPolicy.mValue < 0)
                {
                    throw new Asn1ConsVioException(
						ja.jd.Bp(),
						requireExplicitPolicy.mValue);
                }

                elemLength = requireExplicitPolicy.Encode(buffer, false);

                elemLength += 
					buffer.EncodeTagAndLength(0x80, 0x00, 0, elemLength);
                encodedLength += elemLength;
            }
            // Without explicitTagging only the member bytes are written and counted, leaving the
            // outer tag to the caller.
            if (explicitTagging)
            {
                encodedLength +=
              buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
            }
            return encodedLength;
        }


        /// <summary>
        /// Prints the variable name with an opening line, each set field one level deeper, then a
        /// closing line at the original level.
        /// </summary>
        public override void Print(TextWriter _out, String _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + ja.jd.A());
            if (requireExplicitPolicy != null)
            {
                requireExplicitPolicy.Print(_out, ja.jd.Bq(), _level + 1);
            }
            if (inhibitPolicyMapping != null)
            {
                inhibitPolicyMapping.Print(_out, ja.jd.BR(), _level + 1);
            }


            Indent(_out, _level);
            _out.WriteLine(ja.jd.b());
        }
    }
}
