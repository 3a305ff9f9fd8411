namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	//
	// This type implements the ASN.1 type "AttCertVersion".
	//
	// v2 = 1
	public class AttCertVersion : Com.Objsys.Asn1.Runtime.Asn1Integer {

		//
		// Constant identifiers for named numbers
		//
		public const int v2 = 1;

		/*
		 * Initialize run-time key.
		 */
		static AttCertVersion() {
			SetKey2(_attrcertValues._rtkey);
		}

		/*
		 * Constructors
		 */
		public AttCertVersion() {}

		/// <summary>
		/// Only v2 = 1 is named. The value is a plain INTEGER, and any number passes through
		/// unchanged.
		/// </summary>
		public AttCertVersion(long value_) : base(value_) {}

	}
}
/* end of file */
