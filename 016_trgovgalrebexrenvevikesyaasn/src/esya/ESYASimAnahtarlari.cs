/*
 * Represents a SEQUENCE OF ESYASimAnahtari as an array and converts it to and from BER. Decode
 * keeps creating and decoding ESYASimAnahtari elements until the outer length is consumed, then
 * copies the list into a new array. Encode walks the array from the end so the elements appear in
 * array order. Print delegates to each element with its index added to the name.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASimAnahtarlari : Asn1Type {

    public ESYASimAnahtari[] elements;

    static ESYASimAnahtarlari()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASimAnahtarlari() {
        elements = null;
    }

    public ESYASimAnahtarlari(int numRecords)
    {
        // Slots start null and must all be assigned before Encode.
        elements = new ESYASimAnahtari[numRecords];
    }

    public ESYASimAnahtarlari(ESYASimAnahtari[] elements_)
    {
        elements = elements_;
    }

    public int getLength() { return elements.Length; }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    { 
       int mark = explicitTagging
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

        ArrayList vList = new ArrayList();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);

        ESYASimAnahtari element;
        // 0 is passed because each element is decoded with explicit tagging and reads its own
        // SEQUENCE tag and length.
        int element_implicitLength = 0;

        // elements is assigned only after the loop. An element that fails to decode therefore
        // throws and leaves elements as it was.
        while(! __Context.Expired())
        {
            element = new ESYASimAnahtari();
            element.Decode(buffer, true, element_implicitLength);
            vList.Add(element);
        }

        elements = new ESYASimAnahtari[vList.Count];
        Asn1Util.ToArray(vList, elements);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // For three elements the loop visits 2, 1, 0. Since the buffer fills backwards, the output
        // reads 0, 1, 2.
        for (int i = (elements.Length - 1); i >= 0; i--)
        {
            codeLength = elements[i].Encode(buffer, true);
            len += codeLength;
        }

        if (explicitTagging) {
            len += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, len);
        }

        return len;
    }

    public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
        if (elements != null) {
            for (int elm = 0; elm < elements.Length; elm++)
            {
                string elmName = _varName + ja.jd.I() + elm.ToString() + ja.jd.i();
                elements[elm].Print(_out, elmName, _level);
            }
        }
    }

}

}
