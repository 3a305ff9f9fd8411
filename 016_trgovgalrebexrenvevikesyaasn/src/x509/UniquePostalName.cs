/*
 * Defines UniquePostalName as a PDSParameter with no members of its own; each constructor forwards
 * its printable and teletex strings unchanged to the base.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
	using System;
	using Com.Objsys.Asn1.Runtime;
	
	public class UniquePostalName:PDSParameter {

/// <summary>
/// Runs once before the type is first used, passing _ExplicitValues._rtkey to SetKey2.
/// </summary>
static UniquePostalName() { SetKey2(_ExplicitValues._rtkey); }
	
		public UniquePostalName() : base()
		{}
		
		public UniquePostalName(Asn1PrintableString printable_string_, Asn1T61String teletex_string_):base(printable_string_,teletex_string_)
		{}
		
		public UniquePostalName(System.String printable_string_, System.String teletex_string_):base(printable_string_,teletex_string_)
		{}
	
	} // end UniquePostalName
}
