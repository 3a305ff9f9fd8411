/*
 * Reads and writes a BER SEQUENCE of a required object identifier (policyId), an optional bit
 * string decoded as ClassList and an optional SET decoded as _SetOfSecurityCategory. Decode
 * consumes them strictly in that order and fills the public fields, leaving absent optional ones
 * null. Encode writes the same fields back, and Print dumps whichever of them are non-null.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
public class Clearance : Asn1Type {
    static Clearance()
    {
        Asn1Type.SetKey2(_attrcertValues._rtkey);
    }
    public Clearance()  {
        Init();
    }
    public Clearance(Asn1ObjectIdentifier policyId_, tr.gov.galrebex.renvevik.esya.asn.attrcert.ClassList classList_, tr.gov.galrebex.renvevik.esya.asn.attrcert._SetOfSecurityCategory securityCategories_)  {
        policyId = policyId_;
        classList = classList_;
        securityCategories = securityCategories_;
    }
    /// <summary>
    /// The single-field constructors leave classList and securityCategories null, so Encode writes
    /// only the identifier inside the SEQUENCE.
    /// </summary>
    public Clearance(Asn1ObjectIdentifier policyId_)  {
        policyId = policyId_;
    }
    public Clearance(int[] policyId_, tr.gov.galrebex.renvevik.esya.asn.attrcert.ClassList classList_, tr.gov.galrebex.renvevik.esya.asn.attrcert._SetOfSecurityCategory securityCategories_)  {
        policyId = new Asn1ObjectIdentifier(policyId_);
        classList = classList_;
        securityCategories = securityCategories_;
    }
    public Clearance(int[] policyId_)  {
        policyId = new Asn1ObjectIdentifier(policyId_);
    }

    public void Init()
    {
        policyId = null;
        classList = null;
        securityCategories = null;
    }
    public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        // With explicitTagging, MatchTag consumes the SEQUENCE tag and length and returns the
        // content length; otherwise implicitLength is taken as that length.
        int seqSize = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
        // Resets all fields first, so an instance reused for a second decode keeps nothing from
        // the first.
        Init();
        Asn1BerDecodeContext tlvByteCount = new Asn1BerDecodeContext (buffer, seqSize);
        IntHolder elemLen = new IntHolder();

        // policyId, option: false  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 6, elemLen, false))
        {
            // Class 0 and form 0 with number 6 is the universal primitive OBJECT IDENTIFIER tag;
            // without it the required field is missing and decoding throws.
            policyId = new Asn1ObjectIdentifier ();
            policyId.Decode(buffer, true, elemLen.mValue);
        }
        else
            throw new Asn1MissingRequiredException(buffer);
        // classList, option: true  
        if(tlvByteCount.MatchElemTag((short)0, (short)0, 3, elemLen, false))
        {
            classList = new tr.gov.galrebex.renvevik.esya.asn.attrcert.ClassList ();
            classList.Decode(buffer, true, elemLen.mValue);
        }
        else
            classList = null;
        // securityCategories, option: true  
        if(tlvByteCount.MatchElemTag((short)0, (short)32, 17, elemLen, false))
        {
            // Form 32 marks a constructed encoding, and number 17 is the universal SET tag.
            securityCategories = new tr.gov.galrebex.renvevik.esya.asn.attrcert._SetOfSecurityCategory ();
            securityCategories.Decode(buffer, true, elemLen.mValue);
        }
        else
            securityCategories = null;

    }

    public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
        int totalCount=0;
        int codeLength;

        // Fields are encoded last to first, so the buffer ends up holding policyId, classList,
        // securityCategories in the order Decode expects.
        if(securityCategories != null)
        {
            codeLength = securityCategories.Encode(buffer, true);
            totalCount += codeLength;
        }

        if(classList != null)
        {
            codeLength = classList.Encode(buffer, true);
            totalCount += codeLength;
        }

        // policyId is required and is used without a null check, so it must be set before Encode.
        codeLength = policyId.Encode(buffer, true);
        totalCount += codeLength;

        if(explicitTagging) {
            // Example: 20 content bytes get a one-byte SEQUENCE tag and a one-byte short-form
            // length, so 22 is returned.
            totalCount += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalCount);
        }

        return totalCount;
    }

    public override void Print(System.IO.TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + " ::= ");
        if(policyId != null)
            policyId.Print(_out, "policyId", _level + 1);
        if(classList != null)
            classList.Print(_out, "classList", _level + 1);
        if(securityCategories != null)
            securityCategories.Print(_out, "securityCategories", _level + 1);
        Indent(_out, _level);
        _out.WriteLine("}");
    }

    public Asn1ObjectIdentifier policyId;
    public tr.gov.galrebex.renvevik.esya.asn.attrcert.ClassList classList;
    public tr.gov.galrebex.renvevik.esya.asn.attrcert._SetOfSecurityCategory securityCategories;


} // Clearance
} //namespace
