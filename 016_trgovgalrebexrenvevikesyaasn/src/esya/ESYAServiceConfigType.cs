/*
 * Holds a one-field SEQUENCE whose only member is the configType enumeration, and converts it to
 * and from BER. Decode requires that ENUMERATED element and maps its integer through
 * ESYAServiceConfigType_configType.ValueOf. Encode writes the element and, when tagging is
 * explicit, the SEQUENCE header. Print shows the field one level deeper.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYAServiceConfigType : Asn1Type {

    public ESYAServiceConfigType_configType configType;

    static ESYAServiceConfigType()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYAServiceConfigType() {
        Init();
    }

    public ESYAServiceConfigType(ESYAServiceConfigType_configType configType_
)
    {
        // Stored as given. A null here is accepted, but Encode will then throw.
        configType = configType_;
    }


    public void Init()
    {
        configType = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int mark = explicitTagging
            ? MatchTag(buffer, Asn1Tag.SEQUENCE)
            : implicitLength;

        Init();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);
        IntHolder elemLen = new IntHolder();

        // Universal primitive tag 10 is ENUMERATED. A missing element throws
        // Asn1MissingRequiredException, and a value outside 0 to 3 throws from ValueOf.
        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 0x0a, elemLen, false)) {
            int enumValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, elemLen.mValue);
            configType = ESYAServiceConfigType_configType.ValueOf( enumValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        codeLength = configType.Encode(buffer, true);
        len += codeLength;

        if (explicitTagging) {
            // For explicit tagging, the SEQUENCE tag and length are written in front of the
            // content and counted in len.
            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
        }

        return len;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());

        if (configType != null)
            configType.Print(_out, ja.jd.el(), _level + 1);

        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }

}

}
