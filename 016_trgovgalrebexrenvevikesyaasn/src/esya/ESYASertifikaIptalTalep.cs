/*
 * Holds a three-field ASN.1 SEQUENCE and converts it to and from BER: a sequence of octet strings
 * (kartSeriNo), a UTF8String (kayitciAdi) and an enumerated value (islemTipi). Decode reads the
 * fields in declaration order and throws Asn1MissingRequiredException when any of them is absent.
 * Encode writes them in reverse because the encode buffer fills from its end, then adds the
 * SEQUENCE header when tagging is explicit. Print writes an indented dump and skips null fields.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASertifikaIptalTalep : Asn1Type {

    public ESYASertifikaIptalTalep_kartSeriNo kartSeriNo;
    public Asn1UTF8String kayitciAdi;
    public ESYASertifikaIptalTalep_islemTipi islemTipi;

    static ESYASertifikaIptalTalep()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASertifikaIptalTalep() {
        Init();
    }

    public ESYASertifikaIptalTalep(ESYASertifikaIptalTalep_kartSeriNo kartSeriNo_, Asn1UTF8String kayitciAdi_, ESYASertifikaIptalTalep_islemTipi islemTipi_
)
    {
        kartSeriNo = kartSeriNo_;
        kayitciAdi = kayitciAdi_;
        islemTipi = islemTipi_;
    }

    public ESYASertifikaIptalTalep(ESYASertifikaIptalTalep_kartSeriNo kartSeriNo_, string kayitciAdi_, ESYASertifikaIptalTalep_islemTipi islemTipi_
)
    {
        kartSeriNo = kartSeriNo_;
        kayitciAdi = new Asn1UTF8String(kayitciAdi_);
        islemTipi = islemTipi_;
    }


    public void Init()
    {
        kartSeriNo = null;
        kayitciAdi = null;
        islemTipi = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        // With explicit tagging, the SEQUENCE tag is checked here and its length is read from the
        // buffer. Otherwise the caller has already read the tag and passes in the content length.
        int mark = explicitTagging
            ? MatchTag(buffer, Asn1Tag.SEQUENCE)
            : implicitLength;

        // Clears all fields first. A decode that throws part way therefore leaves only the fields
        // read so far set.
        Init();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);
        IntHolder elemLen = new IntHolder();

        // Universal class, constructed form, tag 16 is SEQUENCE. elemLen receives the matched
        // element's length for the nested decode.
        if (__Context.MatchElemTag (((short)(0)), ((short)(32)), 0x10, elemLen, false)) {
            kartSeriNo = new ESYASertifikaIptalTalep_kartSeriNo();
            kartSeriNo.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 0xc, elemLen, false)) {
            kayitciAdi = new Asn1UTF8String();
            kayitciAdi.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 0x0a, elemLen, false)) {
            // The enumerated value is decoded as a plain int and mapped through ValueOf, which
            // throws Asn1InvalidEnumException for anything other than 0, 1 or 2.
            int enumValue = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, elemLen.mValue);
            islemTipi = ESYASertifikaIptalTalep_islemTipi.ValueOf( enumValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // Fields are written last to first so they appear in declaration order. All three must be
        // non-null here, because each call uses its field directly.
        codeLength = islemTipi.Encode(buffer, true);
        len += codeLength;

        codeLength = kayitciAdi.Encode(buffer, true);
        len += codeLength;

        codeLength = kartSeriNo.Encode(buffer, true);
        len += codeLength;

        if (explicitTagging) {
            // len so far counts only the field bytes. Adding the header bytes makes the return
            // value the full encoded size.
            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
        }

        return len;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());

        if (kartSeriNo != null)
            kartSeriNo.Print(_out, ja.jd.ei(), _level + 1);

        if (kayitciAdi != null)
            kayitciAdi.Print(_out, ja.jd.eJ(), _level + 1);

        if (islemTipi != null)
            islemTipi.Print(_out, ja.jd.ej(), _level + 1);

        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }

}

}
