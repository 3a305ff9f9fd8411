/*
 * Holds a SEQUENCE of two required OCTET STRINGs, sifreliAnahtar then sifreliVeri, and converts it
 * to and from BER. Decode matches both with the same universal tag 4, so they are told apart only
 * by position. Encode writes sifreliVeri first, because the buffer fills from its end, which
 * leaves sifreliAnahtar first in the output. Print writes each non-null field one level deeper,
 * between two fixed lines.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASifreliVeri : Asn1Type {

    public Asn1OctetString sifreliAnahtar;
    public Asn1OctetString sifreliVeri;

    static ESYASifreliVeri()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASifreliVeri() {
        Init();
    }

    public ESYASifreliVeri(Asn1OctetString sifreliAnahtar_, Asn1OctetString sifreliVeri_
)
    {
        sifreliAnahtar = sifreliAnahtar_;
        sifreliVeri = sifreliVeri_;
    }

    public ESYASifreliVeri(byte[] sifreliAnahtar_, byte[] sifreliVeri_
)
    {
        // Wraps each byte array in an Asn1OctetString.
        sifreliAnahtar = new Asn1OctetString(sifreliAnahtar_);
        sifreliVeri = new Asn1OctetString(sifreliVeri_);
    }


    public void Init()
    {
        sifreliAnahtar = null;
        sifreliVeri = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int mark = explicitTagging
            ? MatchTag(buffer, Asn1Tag.SEQUENCE)
            : implicitLength;

        // Clears both fields. After a failed decode, any field not yet read is null.
        Init();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);
        IntHolder elemLen = new IntHolder();

        // Both fields carry tag 4, so position alone decides which bytes become sifreliAnahtar. A
        // sequence holding only one octet string throws on the second match.
        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 4, elemLen, false)) {
            sifreliAnahtar = new Asn1OctetString();
            sifreliAnahtar.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 4, elemLen, false)) {
            sifreliVeri = new Asn1OctetString();
            sifreliVeri.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // Both fields must be set. The returned length is the sum of each element's tag, length
        // and content bytes, plus the outer header when explicit.
        codeLength = sifreliVeri.Encode(buffer, true);
        len += codeLength;

        codeLength = sifreliAnahtar.Encode(buffer, true);
        len += codeLength;

        if (explicitTagging) {
            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
        }

        return len;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());

        if (sifreliAnahtar != null)
            sifreliAnahtar.Print(_out, ja.jd.eO(), _level + 1);

        if (sifreliVeri != null)
            sifreliVeri.Print(_out, ja.jd.eo(), _level + 1);

        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }

}

}
