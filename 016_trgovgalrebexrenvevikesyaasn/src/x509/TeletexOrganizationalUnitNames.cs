/*
 * Holds one to four Teletex strings, each 1 to 256 long, and converts them to and from a BER
 * SEQUENCE OF. Decode gathers elements into a list until the enclosing length is used up, then
 * checks the count. Encode checks the same limits before writing each element. Equals and
 * GetHashCode compare the elements array position by position, and Print writes each element under
 * an indexed name.
 */
using System;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class TeletexOrganizationalUnitNames : Asn1Type
{
    static TeletexOrganizationalUnitNames()
    {
        SetKey2(_ExplicitValues._rtkey);
    }

    public TeletexOrganizationalUnitNames() {
       elements = null;
    }

    /// <summary>
    /// Creates numRecords empty slots. Each one must be filled before Encode, which reads every
    /// element's Length.
    /// </summary>
    public TeletexOrganizationalUnitNames(int numRecords) {
        elements = new Asn1T61String[numRecords];
    }

    public TeletexOrganizationalUnitNames(Asn1T61String[] elements_) {
        elements = elements_;
    }

    public int getLength()
    {
        return elements.Length;
    }

    public override bool Equals(Object obj)
    {
        if (this == obj)
            return true;
        if (!(obj is TeletexOrganizationalUnitNames))
            return false;

        Asn1T61String[] o = ((TeletexOrganizationalUnitNames)obj).elements;

        if (elements == null && o != null)
            return false;
        if (elements != null && o == null)
            return false;
        if (elements == null && o == null)
            return true;
        if (elements.Length != o.Length)
            return false;
        // Elements are compared at matching positions, and two null slots at the same index count
        // as equal.
        for (int i = 0; i < elements.Length; i++) {
            if (elements[i] == null && o[i] != null)
                return false;
            if (o[i] == null && elements[i] != null)
                return false;
            if (o[i] != null || elements[i] != null) {
                if (!elements[i].Equals(o[i]))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Null slots are skipped. A single element with hash h gives 31*1+h, and a null elements array
    /// leaves the result at 1.
    /// </summary>
    public override int GetHashCode() {
        int _result = 1;
        if (elements != null) {
            for (int _idx = 0; _idx < elements.Length; _idx++) {
                if (elements[_idx] != null) {
                    _result = 31 * _result + elements[_idx].GetHashCode();
                }
            }
        }
        return _result;
    }

    public override void Decode(
            Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        // With explicit tagging the outer SEQUENCE tag is read and its length used; otherwise the
        // caller supplies the content length.
        int len = explicitTagging ?
            MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;

        ArrayList list = new ArrayList();
        Asn1BerDecodeContext seqOfContext =
            new Asn1BerDecodeContext(buffer, len);
        Asn1T61String elem;
        int lastTlvOffset = 0;
        while (!seqOfContext.Expired())
        {
            elem = new Asn1T61String();
            // Each element carries its own tag, so it is decoded with explicit tagging.
            elem.Decode(buffer, true, lastTlvOffset);
            if (elem.Length < 1 || elem.Length > 256)
            {
               throw new Asn1ConsVioException
                   ("TeletexOrganizationalUnitNames::elements[].string",
                    elem.Length);
            }

            list.Add(elem);
        }
        elements = new Asn1T61String[list.Count];
        Asn1Util.ToArray(list, elements);
        // The count is checked only after the whole sequence has been read. An empty sequence, or
        // one of five strings, is fully consumed before the exception.
        if (elements.Length < 1 || elements.Length > 4)
        {
            throw new Asn1ConsVioException
                ("TeletexOrganizationalUnitNames", elements.Length);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        int totalLen = 0;

        if (elements.Length < 1 || elements.Length > 4)
        {
            throw new Asn1ConsVioException
                ("TeletexOrganizationalUnitNames", elements.Length);
        }
        // The tag and length are written after their contents, so the buffer fills from the end.
        // Elements therefore go in last to first so that they come out in order.
        for (int i = elements.Length-1; i >= 0; i--) {
            if (elements[i].Length < 1 || elements[i].Length > 256)
            {
               throw new Asn1ConsVioException
                   ("TeletexOrganizationalUnitNames::elements[].string",
                    elements[i].Length);
            }
            int seqLen = elements[i].Encode(buffer, true);
            totalLen += seqLen;
        }

        if (explicitTagging) {
            totalLen += buffer.EncodeTagAndLength
                (Asn1Tag.SEQUENCE, totalLen);
        }
    return totalLen;
    }

    /// <summary>
    /// Writes no braces of its own. For name ou with two elements it prints ou[0] and ou[1] at the
    /// same level.
    /// </summary>
    public override void Print(TextWriter _out, String _varName, int _level)
    {
        if (elements != null) {
             for (int _idx = 0; _idx < elements.Length; _idx++) {
                 String _var = _varName + "[" + _idx.ToString() + "]";
                 elements[_idx].Print(_out, _var, _level);
             }
        }
    }

    public Asn1T61String[] elements;
}
}
