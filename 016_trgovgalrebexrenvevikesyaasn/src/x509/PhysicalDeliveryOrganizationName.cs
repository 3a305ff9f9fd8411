/*
 * Names a PDSParameter subtype that adds no fields; its constructors forward the printable and
 * teletex string values unchanged to the base, after the static constructor has called
 * Asn1Type.SetKey2.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	public class PhysicalDeliveryOrganizationName : PDSParameter {
		static PhysicalDeliveryOrganizationName () { Asn1Type.SetKey2(_ExplicitValues._rtkey); }

		public PhysicalDeliveryOrganizationName() {
		}


		public PhysicalDeliveryOrganizationName(Asn1PrintableString printable_string_, 
			Asn1T61String teletex_string_) : base(printable_string_, 
			teletex_string_) {
		}


		public PhysicalDeliveryOrganizationName(string printable_string_, 
			string teletex_string_) : base(printable_string_, teletex_string_) {
		}
	}
}
