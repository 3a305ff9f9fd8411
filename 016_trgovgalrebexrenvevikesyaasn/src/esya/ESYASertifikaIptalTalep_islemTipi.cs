/*
 * Limits an ASN.1 ENUMERATED to the three values 0, 1 and 2, with one shared instance per value
 * that is created on first use. askiyaAl, askidanIndir and iptal return those instances. ValueOf
 * maps an int onto them. Decode and Encode both reject any other value with
 * Asn1InvalidEnumException.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASertifikaIptalTalep_islemTipi : Asn1Enumerated {

    static ESYASertifikaIptalTalep_islemTipi()
    {
        SetKey2(_esyaValues._rtkey);
    }

    /// <summary>
    /// Protected, so instances come from the static accessors or from ValueOf.
    /// </summary>
    protected ESYASertifikaIptalTalep_islemTipi(int value_) : base(value_) { }

    private static ESYASertifikaIptalTalep_islemTipi value_askiyaAl;
    private static ESYASertifikaIptalTalep_islemTipi value_askidanIndir;
    private static ESYASertifikaIptalTalep_islemTipi value_iptal;

    public static ESYASertifikaIptalTalep_islemTipi askiyaAl()
    {
        // Created on the first call; every later call returns the same object.
        if (value_askiyaAl == null)
            value_askiyaAl = new ESYASertifikaIptalTalep_islemTipi(0);

        return value_askiyaAl;
    }

    public static ESYASertifikaIptalTalep_islemTipi askidanIndir()
    {
        if (value_askidanIndir == null)
            value_askidanIndir = new ESYASertifikaIptalTalep_islemTipi(1);

        return value_askidanIndir;
    }

    public static ESYASertifikaIptalTalep_islemTipi iptal()
    {
        if (value_iptal == null)
            value_iptal = new ESYASertifikaIptalTalep_islemTipi(2);

        return value_iptal;
    }

    /// <summary>
    /// For example, ValueOf(1) returns the askidanIndir instance and ValueOf(3) throws.
    /// </summary>
    public static ESYASertifikaIptalTalep_islemTipi ValueOf(int _value)
    {
        switch (_value) {
        case 0 : return askiyaAl();
        case 1 : return askidanIndir();
        case 2 : return iptal();
        default : throw new Asn1InvalidEnumException((long)_value);
        }
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        base.Decode(buffer, explicitTagging, implicitLength);
        // The range check runs after base.Decode has stored the decoded integer in mValue.
        if (mValue != 0 && mValue != 1 && mValue != 2)
            throw new Asn1InvalidEnumException((long)mValue);
    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        // Checked before anything is written, so an invalid value adds no bytes to the buffer.
        if (mValue != 0 && mValue != 1 && mValue != 2)
            throw new Asn1InvalidEnumException((long)mValue);

        return base.Encode(buffer, explicitTagging);
    }

    override public string ToString()
    {
        switch (mValue) {
        case 0 : return ja.jd.eK();
        case 1 : return ja.jd.ek();
        case 2 : return ja.jd.eL();
        // Values outside 0 to 2 return a default text here instead of throwing.
        default : return ja.jd.D();
        }
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.aD() + ToString());
    }
}

}
