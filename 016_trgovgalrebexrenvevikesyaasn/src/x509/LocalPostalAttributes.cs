using Com.Objsys.Asn1.Runtime;

/// <summary>
/// A value with LocalPostalAttributes type.
/// </summary>
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
/// <summary>
/// Adds no members of its own, so its fields and encoding all come from PDSParameter.
/// </summary>
public class LocalPostalAttributes : PDSParameter {

    /// <summary>
    /// Runs once, before the first instance is created or any static member is used, so the runtime
    /// key is registered before any value of this type is encoded or decoded.
    /// </summary>
    static LocalPostalAttributes() {
        Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_ExplicitValues._rtkey);
    }

    /// <summary>
    /// Creates an instance of an ASN.1 LocalPostalAttributes value.
    /// </summary>
    public LocalPostalAttributes () : base() {
    }

    /// <summary>
    /// Creates an initialized instance of an ASN.1 LocalPostalAttributes value.
    /// </summary>
    public LocalPostalAttributes (Com.Objsys.Asn1.Runtime.Asn1PrintableString printable_string_, Com.Objsys.Asn1.Runtime.Asn1T61String teletex_string_) : base (printable_string_, teletex_string_) {}

    /// <summary>
    /// Creates an initialized instance of an ASN.1 LocalPostalAttributes value.
    /// </summary>
    public LocalPostalAttributes (string printable_string_, string teletex_string_) : base (printable_string_, teletex_string_) {}
}
}
