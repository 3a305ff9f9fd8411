/*
 * Reads and writes a BER SEQUENCE of an optional policyAuthority followed by a required SEQUENCE
 * of values. policyAuthority sits under context tag [0] and holds GeneralNames without their own
 * tag; values is decoded as _SeqOfIetfAttrSyntax_values_element. Decode takes the fields in that
 * order and throws if the values SEQUENCE is missing. Encode writes values first and puts the
 * tagged policyAuthority before it.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class IetfAttrSyntax : Asn1Type {
    static IetfAttrSyntax()
    {
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public IetfAttrSyntax()  {
        Init();
    }
    public IetfAttrSyntax(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyAuthority_, tr.gov.galrebex.renvevik.esya.asn.attrcert._SeqOfIetfAttrSyntax_values_element values_)  {
        policyAuthority = policyAuthority_;
        values = values_;
    }
    /// <summary>
    /// Leaves policyAuthority null, so Encode writes only the values.
    /// </summary>
    public IetfAttrSyntax(tr.gov.galrebex.renvevik.esya.asn.attrcert._SeqOfIetfAttrSyntax_values_element values_)  {
        values = values_;
    }

    public void Init()
    {
        policyAuthority = null;
        values = null;
    }
    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int seqSize = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext tlvByteCount = new Asn1BerDecodeContext (buffer, seqSize);
        IntHolder elemLen = new IntHolder();

        // policyAuthority, option: true  
        if(tlvByteCount.MatchElemTag((short)128, (short)32, 0, elemLen, true))
        {
            // The field is implicitly tagged: the GeneralNames content is decoded with
            // explicitTagging false, and the bytes consumed must equal elemLen unless elemLen is
            // -9999.
            int sizeCount = buffer.ByteCount;
            policyAuthority = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames ();
            policyAuthority.Decode(buffer, false, elemLen.mValue);
            if(buffer.ByteCount - sizeCount != elemLen.mValue && elemLen.mValue != -9999)
            throw new Asn1InvalidLengthException();
        }
        else
            policyAuthority = null;
        // values, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)32, 16, elemLen, false))
        {
            // Universal constructed tag 16 is SEQUENCE; this field is required, so a mismatch
            // throws Asn1MissingRequiredException.
            values = new tr.gov.galrebex.renvevik.esya.asn.attrcert._SeqOfIetfAttrSyntax_values_element ();
            values.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int totalCount=0;
        int codeLength;

        // values is encoded without a null check and must be set before Encode.
        codeLength = values.Encode(buffer, true);
        totalCount += codeLength;

        if(policyAuthority != null)
        {
            codeLength = policyAuthority.Encode(buffer, false);
            // Puts the context tag [0] and the content length in front of the GeneralNames bytes,
            // matching how Decode reads them.
            codeLength += buffer.EncodeTagAndLength((short)128, (short)32, 0, codeLength);
            totalCount += codeLength;
        }

        if(explicitTagging) {
            // Example: 40 bytes of fields gives a 42-byte result, with a one-byte tag and a
            // short-form length.
            totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
        }

        return totalCount;
    }

    public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " ::= ");
        if(policyAuthority != null)
            policyAuthority.Print(_out, "policyAuthority", _level + 1);
        if(values != null)
            values.Print(_out, "values", _level + 1);
        Indent(_out, _level);
        _out.WriteLine("}");
    }

    public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames policyAuthority;
    public tr.gov.galrebex.renvevik.esya.asn.attrcert._SeqOfIetfAttrSyntax_values_element values;


} // IetfAttrSyntax
} //namespace
