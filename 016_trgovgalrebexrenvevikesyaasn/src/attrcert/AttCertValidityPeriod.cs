/*
 * Holds a validity window of two GeneralizedTime values, both mandatory, and converts it to and
 * from BER. Both members carry the same universal tag 24, so only their order tells them apart:
 * the first one decoded is the start and the second is the end. Encode writes the end time first
 * and then the start time, so that once each tag and length is placed after its contents, the
 * start comes first in the output. Print shows whichever times are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AttCertValidityPeriod".
	//
	public class AttCertValidityPeriod : Com.Objsys.Asn1.Runtime.Asn1Type {
	
		public Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime notBeforeTime;
		public Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime notAfterTime;

		/*
		 * Initialize run-time key.
		 */
		static AttCertValidityPeriod() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructor
		 */
		public AttCertValidityPeriod () {
			Init();
		}

		public AttCertValidityPeriod (Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime notBeforeTime_, Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime notAfterTime_) {
			notBeforeTime = notBeforeTime_;
			notAfterTime = notAfterTime_;
		}

		/// <summary>
		/// Passes each string unchanged to the GeneralizedTime runtime type.
		/// </summary>
		public AttCertValidityPeriod (string notBeforeTime_, string notAfterTime_) {
			notBeforeTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime (
				notBeforeTime_);
			notAfterTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime (
				notAfterTime_);
		}

		public void Init () {
			notBeforeTime = null;
			notAfterTime = null;
		}

		public override void Decode (Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool	explicitTagging, int implicitLength) {
			// look for tag only if explicit tagging
			int totalLength = explicitTagging ? MatchTag(
				buffer,
				Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;

			Init();
			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, totalLength);
			Com.Objsys.Asn1.Runtime.IntHolder length = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// A missing or wrongly tagged start or end time raises a missing-required error, so a
			// period holding only one time cannot be decoded.
			if (context.MatchElemTag ((short)0, (short)0, 24, length, false)) {
				notBeforeTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime (true);
				notBeforeTime.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
			if (context.MatchElemTag ((short)0, (short)0, 24, length, false)) {
				notAfterTime = new Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime (true);
				notAfterTime.Decode (buffer, true, length.mValue);
			}
			else {
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}
		}

		public override int Encode (Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging) {
			int totalEncodedLength = 0;
			int length;

			// Both times must be set, since neither is checked for null before encoding.
			length = notAfterTime.Encode (buffer, true);
			totalEncodedLength += length;
			length = notBeforeTime.Encode (buffer, true);
			totalEncodedLength += length;
			if (explicitTagging) {
				// With explicitTagging false the caller supplies the outer tag, and only the
				// content length is returned.
				totalEncodedLength += buffer.EncodeTagAndLength ( Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalEncodedLength);
			}
			return totalEncodedLength;
		}

		public override void Print (System.IO.TextWriter _out, string _varName, int _level) {
   
			Indent (_out, _level);
			_out.WriteLine (_varName + " ::= {");

			if (notBeforeTime != null) {
				notBeforeTime.Print (_out, "notBeforeTime", _level + 1);
			}

			if (notAfterTime != null) {
				notAfterTime.Print (_out, "notAfterTime", _level + 1);
			}
			Indent (_out, _level);
		
			_out.WriteLine ("}");
		}
	}
}
/* end of file */
