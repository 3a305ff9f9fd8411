/*
 * Gives a PDSParameter subtype with no fields of its own; each constructor passes the printable
 * and teletex strings to the base, and the static constructor runs Asn1Type.SetKey2 first.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class PhysicalDeliveryOfficeNumber : PDSParameter {
		static PhysicalDeliveryOfficeNumber () { Asn1Type.SetKey2(_ExplicitValues._rtkey); }

		public PhysicalDeliveryOfficeNumber() {
		}


		public PhysicalDeliveryOfficeNumber(Asn1PrintableString printable_string_, 
			Asn1T61String teletex_string_) : base(printable_string_, 
			teletex_string_) {
		}


		public PhysicalDeliveryOfficeNumber(string printable_string_, 
			string teletex_string_) : base(printable_string_, teletex_string_) {
		}
	}
}
