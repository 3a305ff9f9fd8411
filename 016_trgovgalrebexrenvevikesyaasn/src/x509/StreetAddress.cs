/*
 * Reuses the PDSParameter structure unchanged: the constructors pass printable and teletex
 * strings, as objects or as plain strings, straight to the base.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class StreetAddress : PDSParameter {
	public StreetAddress() {
	}

	public StreetAddress(Asn1PrintableString printable_string_, Asn1T61String teletex_string_) : base(printable_string_, teletex_string_) {
	}

	public StreetAddress(String printable_string_, String teletex_string_) : base(printable_string_, teletex_string_) {
	}

	static StreetAddress() {
		Asn1Type.SetKey2(_ExplicitValues._rtkey);
	}
}
}
