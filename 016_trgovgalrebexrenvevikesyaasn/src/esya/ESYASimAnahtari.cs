/*
 * Holds a four-field SEQUENCE and converts it to and from BER: an INTEGER anahNo, two
 * AlgorithmIdentifier values hashAlg and simetrikAlg, and an OCTET STRING anahtarBytes. Decode
 * reads the fields strictly in that order, each one required, and hands the two algorithm
 * identifiers to AlgorithmIdentifier.Decode. Encode writes the fields last to first into the
 * backward-filling buffer. ESYASimAnahtarlari calls these same methods for each element of its
 * list.
 */
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASimAnahtari : Asn1Type {

    public Asn1Integer anahNo;
    public AlgorithmIdentifier hashAlg;
    public AlgorithmIdentifier simetrikAlg;
    public Asn1OctetString anahtarBytes;

    static ESYASimAnahtari()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASimAnahtari() {
        Init();
    }

    public ESYASimAnahtari(Asn1Integer anahNo_, AlgorithmIdentifier hashAlg_, AlgorithmIdentifier simetrikAlg_, Asn1OctetString anahtarBytes_
)
    {
        anahNo = anahNo_;
        hashAlg = hashAlg_;
        simetrikAlg = simetrikAlg_;
        anahtarBytes = anahtarBytes_;
    }

    public ESYASimAnahtari(long anahNo_, AlgorithmIdentifier hashAlg_, AlgorithmIdentifier simetrikAlg_, byte[] anahtarBytes_
)
    {
        // anahNo_ is wrapped in an Asn1Integer and anahtarBytes_ in an Asn1OctetString. The
        // algorithm identifiers are stored as passed.
        anahNo = new Asn1Integer(anahNo_);
        hashAlg = hashAlg_;
        simetrikAlg = simetrikAlg_;
        anahtarBytes = new Asn1OctetString(anahtarBytes_);
    }


    public void Init()
    {
        anahNo = null;
        hashAlg = null;
        simetrikAlg = null;
        anahtarBytes = null;
    }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int mark = explicitTagging
            ? MatchTag(buffer, Asn1Tag.SEQUENCE)
            : implicitLength;

        // Resets all four fields before reading.
        Init();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);
        IntHolder elemLen = new IntHolder();

        // Universal primitive tag 2 is INTEGER, and anahNo must come first.
        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 2, elemLen, false)) {
            anahNo = new Asn1Integer();
            anahNo.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        // hashAlg and simetrikAlg both match a constructed SEQUENCE tag, so their order in the
        // data decides which is which.
        if (__Context.MatchElemTag (((short)(0)), ((short)(32)), 0x10, elemLen, false)) {
            hashAlg = new AlgorithmIdentifier();
            hashAlg.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        if (__Context.MatchElemTag (((short)(0)), ((short)(32)), 0x10, elemLen, false)) {
            simetrikAlg = new AlgorithmIdentifier();
            simetrikAlg.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

        // The last element, an OCTET STRING with tag 4, fills anahtarBytes. If it is missing, the
        // three fields before it stay set when the exception ends the decode.
        if (__Context.MatchElemTag (((short)(0)), ((short)(0)), 4, elemLen, false)) {
            anahtarBytes = new Asn1OctetString();
            anahtarBytes.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // Encoding order is the exact reverse of decoding order. For example, a 3-byte
        // anahtarBytes content adds 5 bytes to len: one tag byte, one length byte and three
        // content bytes.
        codeLength = anahtarBytes.Encode(buffer, true);
        len += codeLength;

        codeLength = simetrikAlg.Encode(buffer, true);
        len += codeLength;

        codeLength = hashAlg.Encode(buffer, true);
        len += codeLength;

        codeLength = anahNo.Encode(buffer, true);
        len += codeLength;

        // Only the outer header is optional. The fields always carry their own tags, because each
        // is encoded with explicitTagging true.
        if (explicitTagging) {
            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
        }

        return len;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());

        if (anahNo != null)
            anahNo.Print(_out, ja.jd.eP(), _level + 1);

        if (hashAlg != null)
            hashAlg.Print(_out, ja.jd.ep(), _level + 1);

        if (simetrikAlg != null)
            simetrikAlg.Print(_out, ja.jd.eQ(), _level + 1);

        if (anahtarBytes != null)
            anahtarBytes.Print(_out, ja.jd.eq(), _level + 1);

        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }

}

}
