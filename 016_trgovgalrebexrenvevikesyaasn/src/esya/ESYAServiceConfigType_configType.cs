/*
 * Limits an ASN.1 ENUMERATED to the four values 0 to 3, exposed as undefined, esya, mobil and ekk.
 * Each value is backed by one shared instance made on first use. ValueOf converts an int into the
 * matching instance. Decode and Encode reject anything outside 0 to 3 with
 * Asn1InvalidEnumException. ToString picks a text per value, and Print writes that text after the
 * variable name.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYAServiceConfigType_configType : Asn1Enumerated {

    static ESYAServiceConfigType_configType()
    {
        SetKey2(_esyaValues._rtkey);
    }

    /// <summary>
    /// Protected, so instances come from the four accessors or from ValueOf.
    /// </summary>
    protected ESYAServiceConfigType_configType(int value_) : base(value_) { }

    private static ESYAServiceConfigType_configType value_undefined;
    private static ESYAServiceConfigType_configType value_esya;
    private static ESYAServiceConfigType_configType value_mobil;
    private static ESYAServiceConfigType_configType value_ekk;

    public static ESYAServiceConfigType_configType undefined()
    {
        // Created lazily; later calls return the same object.
        if (value_undefined == null)
            value_undefined = new ESYAServiceConfigType_configType(0);

        return value_undefined;
    }

    public static ESYAServiceConfigType_configType esya()
    {
        if (value_esya == null)
            value_esya = new ESYAServiceConfigType_configType(1);

        return value_esya;
    }

    public static ESYAServiceConfigType_configType mobil()
    {
        if (value_mobil == null)
            value_mobil = new ESYAServiceConfigType_configType(2);

        return value_mobil;
    }

    public static ESYAServiceConfigType_configType ekk()
    {
        if (value_ekk == null)
            value_ekk = new ESYAServiceConfigType_configType(3);

        return value_ekk;
    }

    /// <summary>
    /// ValueOf(2) returns the mobil instance. ValueOf(-1) or ValueOf(4) throws
    /// Asn1InvalidEnumException.
    /// </summary>
    public static ESYAServiceConfigType_configType ValueOf(int _value)
    {
        switch (_value) {
        case 0 : return undefined();
        case 1 : return esya();
        case 2 : return mobil();
        case 3 : return ekk();
        default : throw new Asn1InvalidEnumException((long)_value);
        }
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        base.Decode(buffer, explicitTagging, implicitLength);
        // Checked after base.Decode has stored the decoded integer in mValue.
        if (mValue != 0 && mValue != 1 && mValue != 2 && mValue != 3)
            throw new Asn1InvalidEnumException((long)mValue);
    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        // Validated before writing, so nothing reaches the buffer for an invalid value.
        if (mValue != 0 && mValue != 1 && mValue != 2 && mValue != 3)
            throw new Asn1InvalidEnumException((long)mValue);

        return base.Encode(buffer, explicitTagging);
    }

    override public string ToString()
    {
        switch (mValue) {
        case 0 : return ja.jd.eM();
        case 1 : return ja.jd.em();
        case 2 : return ja.jd.eN();
        case 3 : return ja.jd.en();
        // Out-of-range values give a default text rather than an exception.
        default : return ja.jd.D();
        }
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        // Written on one line at the given indent level: the name, a separator text, then
        // ToString.
        _out.WriteLine(_varName + ja.jd.aD() + ToString());
    }
}

}
