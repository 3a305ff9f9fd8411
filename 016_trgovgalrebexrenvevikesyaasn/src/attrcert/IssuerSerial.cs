/*
 * Reads and writes a BER SEQUENCE of a required issuer (GeneralNames under its universal SEQUENCE
 * tag), a required INTEGER serial and an optional BIT STRING issuerUID. Decode matches them in
 * this order and throws Asn1MissingRequiredException when issuer or serial is missing. When
 * issuerUID is absent, Decode leaves it null. Encode writes the fields back from last to first.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class IssuerSerial : Asn1Type {
    static IssuerSerial()
    {
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public IssuerSerial()  {
        Init();
    }
    public IssuerSerial(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer_, Asn1BigInteger serial_, Asn1BitString issuerUID_)  {
        issuer = issuer_;
        serial = serial_;
        issuerUID = issuerUID_;
    }
    /// <summary>
    /// Leaves issuerUID null, so it is left out when encoding.
    /// </summary>
    public IssuerSerial(tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer_, Asn1BigInteger serial_)  {
        issuer = issuer_;
        serial = serial_;
    }

    public void Init()
    {
        issuer = null;
        serial = null;
        issuerUID = null;
    }
    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int seqSize = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext tlvByteCount = new Asn1BerDecodeContext (buffer, seqSize);
        IntHolder elemLen = new IntHolder();

        // issuer, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)32, 16, elemLen, false))
        {
            issuer = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames ();
            // The inner decode runs with explicitTagging true, unlike the context-tagged
            // GeneralNames in Holder, which pass false.
            issuer.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);
        // serial, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 2, elemLen, false))
        {
            // Tag number 2 is the universal INTEGER.
            serial = new Asn1BigInteger ();
            serial.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);
        // issuerUID, option: true  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 3, elemLen, false))
        {
            // Tag number 3 is BIT STRING; an absent issuerUID leaves the field null rather than
            // throwing.
            issuerUID = new Asn1BitString ();
            issuerUID.Decode(buffer, true, elemLen.mValue);
        }
        else
            issuerUID = null;

    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int totalCount=0;
        int codeLength;

        if(issuerUID != null)
        {
            codeLength = issuerUID.Encode(buffer, true);
            totalCount += codeLength;
        }

        // serial and issuer are encoded without null checks, so both must be set before Encode.
        codeLength = serial.Encode(buffer, true);
        totalCount += codeLength;

        // issuer is encoded last, so it comes first in the output, where Decode looks for it.
        codeLength = issuer.Encode(buffer, true);
        totalCount += codeLength;

        if(explicitTagging) {
            // Example: 25 bytes of fields plus a one-byte tag and a one-byte length returns 27.
            totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
        }

        return totalCount;
    }

    public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " ::= ");
        if(issuer != null)
            issuer.Print(_out, "issuer", _level + 1);
        if(serial != null)
            serial.Print(_out, "serial", _level + 1);
        if(issuerUID != null)
            issuerUID.Print(_out, "issuerUID", _level + 1);
        Indent(_out, _level);
        _out.WriteLine("}");
    }

    public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames issuer;
    public Asn1BigInteger serial;
    public Asn1BitString issuerUID;


} // IssuerSerial
} //namespace
