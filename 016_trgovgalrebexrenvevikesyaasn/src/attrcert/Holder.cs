/*
 * Reads and writes a BER SEQUENCE of three optional, context-tagged fields: [0] baseCertificateID
 * as IssuerSerial, [1] entityName as GeneralNames and [2] objectDigestInfo as ObjectDigestInfo.
 * Each tag replaces the inner type's own tag. The nested Decode and Encode calls therefore run
 * with explicitTagging false, and this class reads and writes the [n] tag and length itself. Any
 * field may be absent, so a decoded Holder can have all three null.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class Holder : Asn1Type {
    static Holder()
    {
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public Holder()  {
        Init();
    }
    public Holder(tr.gov.galrebex.renvevik.esya.asn.attrcert.IssuerSerial baseCertificateID_, tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames entityName_, tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo objectDigestInfo_)  {
        baseCertificateID = baseCertificateID_;
        entityName = entityName_;
        objectDigestInfo = objectDigestInfo_;
    }

    public void Init()
    {
        baseCertificateID = null;
        entityName = null;
        objectDigestInfo = null;
    }
    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int seqSize = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext tlvByteCount = new Asn1BerDecodeContext (buffer, seqSize);
        IntHolder elemLen = new IntHolder();

        // baseCertificateID, option: true  
        if(tlvByteCount.MatchElemTag((short)128, (short)32, 0, elemLen, true))
        {
            // Class 128 is context-specific and form 32 is constructed; the byte count taken
            // before the inner decode lets the number of bytes consumed be compared with elemLen
            // afterwards.
            int sizeCount = buffer.ByteCount;
            baseCertificateID = new tr.gov.galrebex.renvevik.esya.asn.attrcert.IssuerSerial ();
            baseCertificateID.Decode(buffer, false, elemLen.mValue);
            // Example: if elemLen is 30 but the inner decode consumes 28 bytes,
            // Asn1InvalidLengthException is thrown; when elemLen is -9999 the comparison is
            // skipped.
            if(buffer.ByteCount - sizeCount != elemLen.mValue && elemLen.mValue != -9999)
            throw new Asn1InvalidLengthException();
        }
        else
            baseCertificateID = null;
        // entityName, option: true  
        if(tlvByteCount.MatchElemTag((short)128, (short)32, 1, elemLen, true))
        {
            // Same length check as for baseCertificateID, now under tag [1].
            int sizeCount = buffer.ByteCount;
            entityName = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames ();
            entityName.Decode(buffer, false, elemLen.mValue);
            if(buffer.ByteCount - sizeCount != elemLen.mValue && elemLen.mValue != -9999)
            throw new Asn1InvalidLengthException();
        }
        else
            entityName = null;
        // objectDigestInfo, option: true  
        if(tlvByteCount.MatchElemTag((short)128, (short)32, 2, elemLen, true))
        {
            int sizeCount = buffer.ByteCount;
            objectDigestInfo = new tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo ();
            objectDigestInfo.Decode(buffer, false, elemLen.mValue);
            if(buffer.ByteCount - sizeCount != elemLen.mValue && elemLen.mValue != -9999)
            throw new Asn1InvalidLengthException();
        }
        else
            objectDigestInfo = null;

    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int totalCount=0;
        int codeLength;

        // Writes [2] first and [0] last, so the output reads in tag order 0, 1, 2, as Decode
        // requires.
        if(objectDigestInfo != null)
        {
            codeLength = objectDigestInfo.Encode(buffer, false);
            // The inner value is encoded without its own tag, then the context tag [2] and its
            // length are put in front; with 15 content bytes and a short-form length this adds 2
            // bytes, giving 17.
            codeLength += buffer.EncodeTagAndLength((short)128, (short)32, 2, codeLength);
            totalCount += codeLength;
        }

        if(entityName != null)
        {
            codeLength = entityName.Encode(buffer, false);
            codeLength += buffer.EncodeTagAndLength((short)128, (short)32, 1, codeLength);
            totalCount += codeLength;
        }

        if(baseCertificateID != null)
        {
            codeLength = baseCertificateID.Encode(buffer, false);
            codeLength += buffer.EncodeTagAndLength((short)128, (short)32, 0, codeLength);
            totalCount += codeLength;
        }

        if(explicitTagging) {
            // Only with explicitTagging is a SEQUENCE header added; without it only the fields'
            // bytes are written and counted.
            totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
        }

        return totalCount;
    }

    public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " ::= ");
        // Print names only the fields that are set, each one level deeper.
        if(baseCertificateID != null)
            baseCertificateID.Print(_out, "baseCertificateID", _level + 1);
        if(entityName != null)
            entityName.Print(_out, "entityName", _level + 1);
        if(objectDigestInfo != null)
            objectDigestInfo.Print(_out, "objectDigestInfo", _level + 1);
        Indent(_out, _level);
        _out.WriteLine("}");
    }

    public tr.gov.galrebex.renvevik.esya.asn.attrcert.IssuerSerial baseCertificateID;
    public tr.gov.galrebex.renvevik.esya.asn.x509.GeneralNames entityName;
    public tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo objectDigestInfo;


} // Holder
} //namespace
