/*
 * Reads and writes a BER SEQUENCE of four fields in fixed order: a required ENUMERATED
 * digestedObjectType, an optional object identifier otherObjectTypeID, a required digestAlgorithm
 * SEQUENCE decoded as AlgorithmIdentifier, and a required BIT STRING objectDigest. Decode fills
 * them one by one and throws Asn1MissingRequiredException for any absent required field. Encode
 * writes them back from last to first, so the three required fields must be set before encoding.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class ObjectDigestInfo : Asn1Type {
    static ObjectDigestInfo()
    {
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public ObjectDigestInfo()  {
        Init();
    }
    public ObjectDigestInfo(tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo_digestedObjectType digestedObjectType_, Asn1ObjectIdentifier otherObjectTypeID_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, Asn1BitString objectDigest_)  {
        digestedObjectType = digestedObjectType_;
        otherObjectTypeID = otherObjectTypeID_;
        digestAlgorithm = digestAlgorithm_;
        objectDigest = objectDigest_;
    }
    /// <summary>
    /// Leaves otherObjectTypeID null, so it is skipped when encoding.
    /// </summary>
    public ObjectDigestInfo(tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo_digestedObjectType digestedObjectType_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, Asn1BitString objectDigest_)  {
        digestedObjectType = digestedObjectType_;
        digestAlgorithm = digestAlgorithm_;
        objectDigest = objectDigest_;
    }
    /// <summary>
    /// Builds otherObjectTypeID from its arc numbers through Asn1ObjectIdentifier.
    /// </summary>
    public ObjectDigestInfo(tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo_digestedObjectType digestedObjectType_, int[] otherObjectTypeID_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm_, Asn1BitString objectDigest_)  {
        digestedObjectType = digestedObjectType_;
        otherObjectTypeID = new Asn1ObjectIdentifier(otherObjectTypeID_);
        digestAlgorithm = digestAlgorithm_;
        objectDigest = objectDigest_;
    }

    public void Init()
    {
        digestedObjectType = null;
        otherObjectTypeID = null;
        digestAlgorithm = null;
        objectDigest = null;
    }
    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int seqSize = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        Init();
        Asn1BerDecodeContext tlvByteCount = new Asn1BerDecodeContext (buffer, seqSize);
        IntHolder elemLen = new IntHolder();

        // digestedObjectType, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 10, elemLen, false))
        {
            // Universal tag 10 is ENUMERATED; the raw integer is read from the buffer, and ValueOf
            // maps it to the digestedObjectType value.
            int enumVal = buffer.DecodeEnumValue(Asn1Enumerated._TAG, true, elemLen.mValue);
            digestedObjectType = ObjectDigestInfo_digestedObjectType.ValueOf(enumVal);
        }
        else
            throw new Asn1MissingRequiredException(buffer);
        // otherObjectTypeID, option: true  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 6, elemLen, false))
        {
            // This optional field sits between two required ones: if the next tag is not an object
            // identifier, the field stays null and matching goes on with the digestAlgorithm
            // SEQUENCE tag.
            otherObjectTypeID = new Asn1ObjectIdentifier ();
            otherObjectTypeID.Decode(buffer, true, elemLen.mValue);
        }
        else
            otherObjectTypeID = null;
        // digestAlgorithm, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)32, 16, elemLen, false))
        {
            // Constructed universal tag 16 is SEQUENCE; AlgorithmIdentifier is decoded with
            // explicitTagging true.
            digestAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier ();
            digestAlgorithm.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);
        // objectDigest, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 3, elemLen, false))
        {
            // Tag 3 is BIT STRING; without it the structure is incomplete and decoding throws.
            objectDigest = new Asn1BitString ();
            objectDigest.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);

    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int totalCount=0;
        int codeLength;

        // objectDigest and digestAlgorithm are used without null checks. Fields are written in
        // reverse, so the buffer ends up ordered digestedObjectType, otherObjectTypeID,
        // digestAlgorithm, objectDigest.
        codeLength = objectDigest.Encode(buffer, true);
        totalCount += codeLength;

        codeLength = digestAlgorithm.Encode(buffer, true);
        totalCount += codeLength;

        if(otherObjectTypeID != null)
        {
            codeLength = otherObjectTypeID.Encode(buffer, true);
            totalCount += codeLength;
        }

        // digestedObjectType is written last, so it leads the encoding as Decode expects; it is
        // not null-checked.
        codeLength = digestedObjectType.Encode(buffer, true);
        totalCount += codeLength;

        if(explicitTagging) {
            // Example: 50 bytes of fields plus a one-byte SEQUENCE tag and a one-byte length
            // returns 52.
            totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
        }

        return totalCount;
    }

    public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " ::= ");
        // Print shows each field that is set, nested one level below the variable name.
        if(digestedObjectType != null)
            digestedObjectType.Print(_out, "digestedObjectType", _level + 1);
        if(otherObjectTypeID != null)
            otherObjectTypeID.Print(_out, "otherObjectTypeID", _level + 1);
        if(digestAlgorithm != null)
            digestAlgorithm.Print(_out, "digestAlgorithm", _level + 1);
        if(objectDigest != null)
            objectDigest.Print(_out, "objectDigest", _level + 1);
        Indent(_out, _level);
        _out.WriteLine("}");
    }

    public tr.gov.galrebex.renvevik.esya.asn.attrcert.ObjectDigestInfo_digestedObjectType digestedObjectType;
    public Asn1ObjectIdentifier otherObjectTypeID;
    public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier digestAlgorithm;
    public Asn1BitString objectDigest;


} // ObjectDigestInfo
} //namespace
