/*
 * Represents a SEQUENCE OF OCTET STRING as an array of Asn1OctetString and converts it to and from
 * BER. Decode reads octet strings until the enclosing length is used up, collects them in a list,
 * then copies them into a new array. Encode walks the array backwards so the elements come out in
 * array order. Print names each element by its index.
 */
using Com.Objsys.Asn1.Runtime;
using System.Collections;
namespace tr.gov.galrebex.renvevik.esya.asn.esya {
public class ESYASertifikaIptalTalep_kartSeriNo : Asn1Type {

    public Asn1OctetString[] elements;

    static ESYASertifikaIptalTalep_kartSeriNo()
    {
        SetKey2(_esyaValues._rtkey);
    }

    public ESYASertifikaIptalTalep_kartSeriNo() {
        elements = null;
    }

    public ESYASertifikaIptalTalep_kartSeriNo(int numRecords)
    {
        // Allocates numRecords null slots. Every slot must be filled before Encode, which uses
        // each element directly.
        elements = new Asn1OctetString[numRecords];
    }

    public ESYASertifikaIptalTalep_kartSeriNo(Asn1OctetString[] elements_)
    {
        elements = elements_;
    }

    /// <summary>
    /// Throws when elements is null, as it is after the parameterless constructor.
    /// </summary>
    public int getLength() { return elements.Length; }

    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    { 
       int mark = explicitTagging
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

        ArrayList vList = new ArrayList();

        Asn1BerDecodeContext __Context = new Asn1BerDecodeContext(buffer, mark);

        Asn1OctetString element;
        // Stays 0 because each element is decoded with explicit tagging and reads its own tag and
        // length.
        int element_implicitLength = 0;

        // Expired becomes true once the bytes covered by mark have been consumed. An empty
        // sequence therefore yields an empty array, not null.
        while(! __Context.Expired())
        {
            element = new Asn1OctetString();
            element.Decode(buffer, true, element_implicitLength);
            vList.Add(element);
        }

        elements = new Asn1OctetString[vList.Count];
        Asn1Util.ToArray(vList, elements);

    } // End of Decode()

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int len = 0;
        int codeLength;

        // Reverse order, because the encode buffer is filled from its end.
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
                // Each element is printed at the caller's level. Its name is _varName followed by
                // the index placed between two fixed texts.
                string elmName = _varName + ja.jd.I() + elm.ToString() + ja.jd.i();
                elements[elm].Print(_out, elmName, _level);
            }
        }
    }

}

}
