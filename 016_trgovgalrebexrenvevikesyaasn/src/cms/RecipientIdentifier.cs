/*
 * Holds one of two ways to name a recipient, an IssuerAndSerialNumber sequence or a subject key
 * identifier octet string, and reads or writes it in BER. Decode chooses the alternative from the
 * next tag and stores it with SetElement. Encode dispatches on choiceID. Print writes the held
 * element under the label that ElemName gives.
 */
using System;
using ja;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RecipientIdentifier

public class RecipientIdentifier : Asn1Choice
{ 
    public const byte _ISSUERANDSERIALNUMBER = 1;
    public const byte _SUBJECTKEYIDENTIFIER = 2;

    static RecipientIdentifier() 
    {
        Asn1Type.SetKey2 (_cmsValues._rtkey);
    }

    public RecipientIdentifier ()
    {
    }

    public RecipientIdentifier (byte choiceId_, Asn1Type element_)
    {
        this.SetElement (choiceId_, element_);
    }

  public override string ElemName
  {
    get {
      switch (this.choiceID)
      {
        case _ISSUERANDSERIALNUMBER :
          return jd.Gm();
        case _SUBJECTKEYIDENTIFIER :
          return jd.GU();
        default :
          return jd.D();
      }
    }
  }

  public void Set_issuerAndSerialNumber (IssuerAndSerialNumber value) 
  {
    this.SetElement (_ISSUERANDSERIALNUMBER, value);
    
  }

  public void Set_subjectKeyIdentifier (Asn1OctetString value) 
  {
    this.SetElement (_SUBJECTKEYIDENTIFIER, value);
    
  }


  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    Asn1Tag tag = new Asn1Tag ();
    // Mark lets the SEQUENCE branch rewind with Reset, so IssuerAndSerialNumber reads its own
    // universal SEQUENCE header. The [0] branch keeps the position and decodes only the content.
    buffer.Mark ();
    int len = buffer.DecodeTagAndLength (tag);

    if (tag.Equals ((short)0, (short)32, 16)) 
    {
      buffer.Reset ();
      IssuerAndSerialNumber element = new IssuerAndSerialNumber ();
      element.Decode (buffer, true, len);
      this.SetElement (_ISSUERANDSERIALNUMBER, element);
      return;
    }

    // Class 128, primitive, number 0 is the implicit [0] tag that replaces the OCTET STRING tag.
    // The octets are therefore decoded with explicitTagging false, using the length already read.
    if (tag.Equals ((short)128, (short)0, 0)) 
    {
      Asn1OctetString element = new Asn1OctetString ();
      element.Decode (buffer, false, len);
      this.SetElement (_SUBJECTKEYIDENTIFIER, element);
      return;
    }


    throw new Asn1InvalidChoiceOptionException (buffer, tag);
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
    int xlen;

    switch (this.choiceID) 
    {
      case _ISSUERANDSERIALNUMBER :
        xlen = ((IssuerAndSerialNumber) this.GetElement ()).Encode (buffer, true);
        size += xlen;
        break;
      
      case _SUBJECTKEYIDENTIFIER :
        xlen = ((Asn1OctetString) this.GetElement ()).Encode (buffer, false);
        // Example: a 10-byte key identifier adds 10 content bytes, and the [0] tag with a one-byte
        // length adds 2 more, so xlen becomes 12.
        xlen += buffer.EncodeTagAndLength ((short)128, (short)0, 0,xlen);
        size += xlen;
        break;
      
      default :
        throw new Asn1InvalidChoiceOptionException ();
    }
    
    return size+(0);
  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    this.Indent (_out, _level);
    _out.WriteLine (_varName + jd.A());

    if (this.element != null)
      this.element.Print (_out, this.ElemName, _level + 1);
    
    this.Indent (_out, _level);
    _out.WriteLine (jd.b());
  }
}
#endregion RecipientIdentifier

}
