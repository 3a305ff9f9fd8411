/*
 * Pairs an issuer-domain and a subject-domain policy object identifier and converts them to and
 * from BER as a SEQUENCE of two untagged OBJECT IDENTIFIERs. Decode requires both, in
 * issuer-then-subject order, throwing Asn1MissingRequiredException when either is missing. Encode
 * writes them in reverse into the buffer so the issuer comes first. Equals and GetHashCode compare
 * the pair field by field with null-aware checks.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class PolicyMappings_element : Asn1Type
    {
	 public Asn1ObjectIdentifier issuerDomainPolicy;
	 public Asn1ObjectIdentifier subjectDomainPolicy;

		 static PolicyMappings_element() { Asn1Type.SetKey2(_ImplicitValues._rtkey); }

        public PolicyMappings_element()
        {
           Init();
        }

        public PolicyMappings_element (Asn1ObjectIdentifier issuerDomainPolicy_, 
			Asn1ObjectIdentifier subjectDomainPolicy_)
        {
            issuerDomainPolicy = issuerDomainPolicy_;
            subjectDomainPolicy = subjectDomainPolicy_;
        }

        /// <summary>
        /// Each array holds the arcs of one identifier.
        /// </summary>
        public PolicyMappings_element (int[] issuerDomainPolicy_, 
			int[] subjectDomainPolicy_)
        {
            issuerDomainPolicy = new Asn1ObjectIdentifier (issuerDomainPolicy_);
            subjectDomainPolicy = 
				new Asn1ObjectIdentifier (subjectDomainPolicy_);
        }

        /// <summary>
        /// Decode calls this first so no value from an earlier decode survives into the new one.
        /// </summary>
        public void Init ()
        {
            issuerDomainPolicy = null;
            subjectDomainPolicy = null;
        }

        /// <summary>
        /// Position matters: an object with issuer and subject swapped is not equal.
        /// </summary>
        public override bool Equals (Object obj) {
            if (this == obj) return true;

            if (!(obj is PolicyMappings_element)) return false;
            PolicyMappings_element x_ = (PolicyMappings_element) obj;
            if (issuerDomainPolicy == null) {
                if (x_.issuerDomainPolicy != null) return false;
            }
            else
                if (!issuerDomainPolicy.Equals (x_.issuerDomainPolicy))
                return false;
            if (subjectDomainPolicy == null) {
                if (x_.subjectDomainPolicy != null) return false;
            }
            else
                if (!subjectDomainPolicy.Equals (x_.subjectDomainPolicy))
                return false;
            return true;
        }

        /// <summary>
        /// Order-sensitive like Equals: with field hashes a and b the result is 31 * (31 + a) + b,
        /// so swapping the fields usually changes it.
        /// </summary>
        public override int GetHashCode () {
            int hash_ = 1;
            if (issuerDomainPolicy != null) {
                hash_ = 31 * hash_ + issuerDomainPolicy.GetHashCode ();
            }
            if (subjectDomainPolicy != null) {
                hash_ = 31 * hash_ + subjectDomainPolicy.GetHashCode ();
            }
            return hash_;
        }

        public override void Decode (
			Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {

            // With explicitTagging the SEQUENCE header is matched here; otherwise implicitLength
            // gives the content length.
            int totalLength = explicitTagging
              ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

            Init();
            Asn1BerDecodeContext context =
              new Asn1BerDecodeContext (buffer, totalLength);
            IntHolder lenHolder = new IntHolder();
            // Both members share tag 6, so they are told apart only by position: the first OBJECT
            // IDENTIFIER is the issuer, the second the subject.
            if (context.MatchElemTag (0x00, 0x00, 6, lenHolder, false)) {

                issuerDomainPolicy = new Asn1ObjectIdentifier();
                issuerDomainPolicy.Decode (buffer, true, lenHolder.mValue);
            }
            else {
                throw new Asn1MissingRequiredException (buffer);
            }
            if (context.MatchElemTag (0x00, 0x00, 6, lenHolder, false)) {

                subjectDomainPolicy = new Asn1ObjectIdentifier();
                subjectDomainPolicy.Decode (buffer, true, lenHolder.mValue);
            }
            else {
                // A SEQUENCE holding only one identifier fails here.
                throw new Asn1MissingRequiredException (buffer);
            }
		  }
        /// <summary>
        /// Both fields must be non-null; subject is written first because the buffer fills from the
        /// end, placing issuer before subject in the output.
        /// </summary>
        public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {

            int encodedLength = 0;
            int elemLength;

            elemLength = subjectDomainPolicy.Encode (buffer, true);

            encodedLength += elemLength;

            elemLength = issuerDomainPolicy.Encode (buffer, true);

            encodedLength += elemLength;

            // The SEQUENCE header wraps the two identifiers only when explicit tagging is
            // requested.
            if (explicitTagging) {
                encodedLength +=
              buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, encodedLength);
            }
            return encodedLength;
        }


        /// <summary>
        /// Prints an opening line, each set identifier one level deeper, then a closing line at the
        /// starting level.
        /// </summary>
        public override void Print (TextWriter _out, String _varName, int _level)
        {
            Indent (_out, _level);
            _out.WriteLine (_varName + ja.jd.A ());
            if (issuerDomainPolicy != null) {
                issuerDomainPolicy.Print (_out, ja.jd.Bs (), _level + 1);
            }
            if (subjectDomainPolicy != null) {
                subjectDomainPolicy.Print (_out, ja.jd.BT (), _level + 1);
            }


            Indent (_out, _level);
            _out.WriteLine (ja.jd.b ());
        }




    }
}
