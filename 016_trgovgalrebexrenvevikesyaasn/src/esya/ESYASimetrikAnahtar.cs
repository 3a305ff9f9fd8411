/*
 * Pairs an AlgorithmIdentifier with the OCTET STRING simetrikAnahtar as a two-field ASN.1
 * SEQUENCE, and converts it to and from BER. Decode expects the algorithm identifier first and the
 * octet string second, throwing Asn1MissingRequiredException when either is missing. Encode writes
 * them in reverse into the backward-filling buffer and adds the outer header when tagging is
 * explicit. Print dumps the non-null fields one level deeper.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASimetrikAnahtar : Asn1Type {

    public AlgorithmIdentifier algorithm;
    public Asn1OctetString simetrikAnahtar;

    static ESYASimetrikAnahtar()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASimetrikAnahtar() {
        Init();
    }

    public ESYASimetrikAnahtar(AlgorithmIdentifier algorithm_, Asn1OctetString simetrikAnahtar_
)
    {
        algorithm = algorithm_;
        simetrikAnahtar = simetrikAnahtar_;
    }

    public ESYASimetrikAnahtar(AlgorithmIdentifier algorithm_, byte[] simetrikAnahtar_
)
    {
        algorithm = algorithm_;
        // Wraps the raw bytes in an Asn1OctetString. algorithm_ is stored as given.
        simetrikAnahtar = new Asn1OctetString(simetrikAnahtar_);
    }


    public void Init()
    {
        algorithm = null;
        simetrikAnahtar = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        // When explicitTagging is false, the caller passes the content length it has already read.
        int mark = explicitTagging
            ? MatchTag(buffer, Asn1Tag.SEQUENCE)
            : implicitLength;

        Init();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);
        IntHolder elemLen = new IntHolder();

        // Universal constructed tag 16 marks the AlgorithmIdentifier, which then decodes its own
        // contents.
        if (__Context.MatchElemTag (((short)(0)), ((short)(32)), 0x10, elemLen, false)) {
            algorithm = new AlgorithmIdentifier();
            algorithm.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        // Tag 4 is OCTET STRING. If the octet string came before the algorithm identifier, the
        // first match would fail and the decode would throw.
        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 4, elemLen, false)) {
            simetrikAnahtar = new Asn1OctetString();
            simetrikAnahtar.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // Both fields must be non-null. simetrikAnahtar is written first so that algorithm comes
        // first in the output.
        codeLength = simetrikAnahtar.Encode(buffer, true);
        len += codeLength;

        codeLength = algorithm.Encode(buffer, true);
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

        // Null fields are skipped, so a partly filled object can still be printed.
        if (algorithm != null)
            algorithm.Print(_out, ja.jd.e(), _level + 1);

        if (simetrikAnahtar != null)
            simetrikAnahtar.Print(_out, ja.jd.eR(), _level + 1);

        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }

}

}
