/*
 * Holds a required policy object identifier and an optional PolicyInformation_policyQualifiers
 * sequence, and converts them to and from BER as a SEQUENCE of untagged members. Decode clears
 * both through Init, requires the identifier first and then takes the qualifiers only if a
 * SEQUENCE follows. Encode writes them in reverse into the buffer. Equals, GetHashCode and Print
 * each treat either field as possibly null.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class PolicyInformation : Asn1Type
    {
	 public Asn1ObjectIdentifier policyIdentifier;
	 public PolicyInformation_policyQualifiers policyQualifiers;

        static PolicyInformation() { Asn1Type.SetKey2(_ImplicitValues._rtkey); }


        public PolicyInformation()
        {
            Init();
        }

        /// <summary>
        /// No validation; either argument may be null, though Encode needs a non-null identifier.
        /// </summary>
        public PolicyInformation(Asn1ObjectIdentifier policyIdentifier_, 
			PolicyInformation_policyQualifiers policyQualifiers_)
        {
            policyIdentifier = policyIdentifier_;
            policyQualifiers = policyQualifiers_;
        }

        /// <summary>
        /// Leaves policyQualifiers null, so they are omitted when encoding.
        /// </summary>
        public PolicyInformation(Asn1ObjectIdentifier policyIdentifier_)
        {
            policyIdentifier = policyIdentifier_;
        }

        /// <summary>
        /// Builds the identifier from an array of arc numbers.
        /// </summary>
        public PolicyInformation(int[] policyIdentifier_, 
			PolicyInformation_policyQualifiers policyQualifiers_)
        {
            policyIdentifier = 
				new Asn1ObjectIdentifier(policyIdentifier_);
            policyQualifiers = policyQualifiers_;
        }

        public PolicyInformation(int[] policyIdentifier_)
        {
            policyIdentifier = new Asn1ObjectIdentifier(policyIdentifier_);
        }

        public void Init()
        {
            policyIdentifier = null;
            policyQualifiers = null;
        }

        public override bool Equals(Object obj)
        {
            if (this == obj) return true;

            if (!(obj is PolicyInformation)) return false;
            PolicyInformation x_ = (PolicyInformation)obj;
            if (policyIdentifier == null)
            {
                if (x_.policyIdentifier != null) return false;
            }
            else
                if (!policyIdentifier.Equals(x_.policyIdentifier))
                    return false;
            if (policyQualifiers == null)
            {
                if (x_.policyQualifiers != null) return false;
            }
            else
                if (!policyQualifiers.Equals(x_.policyQualifiers))
                    return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash_ = 1;
            if (policyIdentifier != null)
            {
                hash_ = 31 * hash_ + policyIdentifier.GetHashCode();
            }
            if (policyQualifiers != null)
            {
                hash_ = 31 * hash_ + policyQualifiers.GetHashCode();
            }
            return hash_;
        }

        public override void Decode(
            Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {

            int totalLength = explicitTagging
              ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            Init();
            Asn1BerDecodeContext context =
              new Asn1BerDecodeContext(buffer, totalLength);
            IntHolder lenHolder = new IntHolder();
            // Universal class, primitive, tag 6 is OBJECT IDENTIFIER; the identifier is then
            // decoded with explicit tagging, reading its own tag and length.
            if (context.MatchElemTag(0x00, 0x00, 6, lenHolder, false))
            {

                policyIdentifier = new Asn1ObjectIdentifier();
                policyIdentifier.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                // A SEQUENCE lacking the identifier, or opening with any other tag, is rejected.
                throw new Asn1MissingRequiredException(buffer);
            }
            // 0x20 marks a constructed encoding and 16 is SEQUENCE; when no such element follows,
            // the qualifiers stay null from Init.
            if (context.MatchElemTag(0x00, 0x20, 16, lenHolder, false))
            {

                policyQualifiers = new PolicyInformation_policyQualifiers();
                policyQualifiers.Decode(buffer, true, lenHolder.mValue);
            }
        }
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {

            int encodedLength = 0;
            int elemLength;

            // Qualifiers are written before the identifier because the buffer fills from the end,
            // which leaves the identifier first in the output.
            if (policyQualifiers != null)
            {

                elemLength = policyQualifiers.Encode(buffer, true);

                encodedLength += elemLength;
            }

            // The identifier is encoded unconditionally, so it must be set before Encode is
            // called.
            elemLength = policyIdentifier.Encode(buffer, true);

            encodedLength += elemLength;

            // Without explicitTagging the caller supplies the outer tag; only the member bytes are
            // counted.
            if (explicitTagging)
            {
                encodedLength +=
              buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
            }
            return encodedLength;
        }


        /// <summary>
        /// Writes an opening line, each non-null field indented one level further, then a closing
        /// line.
        /// </summary>
        public override void Print(TextWriter _out, String _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + ja.jd.A());
            if (policyIdentifier != null)
            {
                policyIdentifier.Print(_out, ja.jd.Br(), _level + 1);
            }
            if (policyQualifiers != null)
            {
                policyQualifiers.Print(_out, ja.jd.BS(), _level + 1);
            }


            Indent(_out, _level);
            _out.WriteLine(ja.jd.b());
        }




    }
}
