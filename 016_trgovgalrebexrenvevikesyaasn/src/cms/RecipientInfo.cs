/*
 * Holds one of five recipient-information alternatives and reads or writes it in BER, choosing by
 * tag on decode and by choiceID on encode. The key-transport alternative carries its own universal
 * SEQUENCE tag. The other four are implicitly tagged as context-specific constructed [1] to [4],
 * so their content is decoded and encoded without the inner type's own tag. Print writes the held
 * element under the label from ElemName.
 */
using System;
using ja;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RecipientInfo

public class RecipientInfo : Asn1Choice
{ 
    public const byte _KTRI = 1;
    public const byte _KARI = 2;
    public const byte _KEKRI = 3;
    public const byte _PWRI = 4;
    public const byte _ORI = 5;

    static RecipientInfo() 
    {
        Asn1Type.SetKey2 (_cmsValues._rtkey);
    }

    public RecipientInfo ()
    {
    }

    public RecipientInfo (byte choiceId_, Asn1Type element_)
    {
        this.SetElement (choiceId_, element_);
    }

  public override string ElemName
  {
    get {
      switch (this.choiceID)
      {
        case _KTRI :
          return jd.gD();
        case _KARI :
          return jd.gd();
        case _KEKRI :
          return jd.gE();
        case _PWRI :
          return jd.ge();
        case _ORI :
          return jd.gF();
        default :
          return jd.D();
      }
    }
  }

  public void Set_ktri (KeyTransRecipientInfo value) 
  {
    this.SetElement (_KTRI, value);
    
  }

  public void Set_kari (KeyAgreeRecipientInfo value) 
  {
    this.SetElement (_KARI, value);
    
  }

  public void Set_kekri (KEKRecipientInfo value) 
  {
    this.SetElement (_KEKRI, value);
    
  }

  public void Set_pwri (PasswordRecipientInfo value) 
  {
    this.SetElement (_PWRI, value);
    
  }

  public void Set_ori (OtherRecipientInfo value) 
  {
    this.SetElement (_ORI, value);
    
  }


  /// <summary>
  /// The explicitTagging and implicitLength arguments are not read; only the tag found in the
  /// buffer decides the alternative.
  /// </summary>
  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    Asn1Tag tag = new Asn1Tag ();
    buffer.Mark ();
    int len = buffer.DecodeTagAndLength (tag);

    if (tag.Equals ((short)0, (short)32, 16)) 
    {
      // Reset rewinds to the Mark, so KeyTransRecipientInfo reads the SEQUENCE header itself. The
      // tagged branches below do not rewind, because their [n] header stands in for the inner
      // type's tag.
      buffer.Reset ();
      KeyTransRecipientInfo element = new KeyTransRecipientInfo ();
      element.Decode (buffer, true, len);
      this.SetElement (_KTRI, element);
      return;
    }

    // Class 128 with the constructed bit 32 and number 1 is [1]. The body is decoded implicitly,
    // using the length that DecodeTagAndLength already returned.
    if (tag.Equals ((short)128, (short)32, 1)) 
    {
      KeyAgreeRecipientInfo element = new KeyAgreeRecipientInfo ();
      element.Decode (buffer, false, len);
      this.SetElement (_KARI, element);
      // If the [1] header gave an indefinite length, the end-of-contents octets that close it are
      // matched here after the body, so the next read starts past them.
      if (len == Asn1Const.INDEFINITE) Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
      return;
    }

    if (tag.Equals ((short)128, (short)32, 2)) 
    {
      KEKRecipientInfo element = new KEKRecipientInfo ();
      element.Decode (buffer, false, len);
      this.SetElement (_KEKRI, element);
      if (len == Asn1Const.INDEFINITE) Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
      return;
    }

    if (tag.Equals ((short)128, (short)32, 3)) 
    {
      PasswordRecipientInfo element = new PasswordRecipientInfo ();
      element.Decode (buffer, false, len);
      this.SetElement (_PWRI, element);
      if (len == Asn1Const.INDEFINITE) Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
      return;
    }

    if (tag.Equals ((short)128, (short)32, 4)) 
    {
      OtherRecipientInfo element = new OtherRecipientInfo ();
      element.Decode (buffer, false, len);
      this.SetElement (_ORI, element);
      if (len == Asn1Const.INDEFINITE) Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
      return;
    }


    throw new Asn1InvalidChoiceOptionException (buffer, tag);
  }

  /// <summary>
  /// The buffer is filled back to front: the element body is written first, and the [n] tag and
  /// length are prepended afterwards using the body size. The result is the total number of bytes
  /// added.
  /// </summary>
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
    int xlen;

    switch (this.choiceID) 
    {
      case _KTRI :
        xlen = ((KeyTransRecipientInfo) this.GetElement ()).Encode (buffer, true);
        size += xlen;
        break;
      
      case _KARI :
        xlen = ((KeyAgreeRecipientInfo) this.GetElement ()).Encode (buffer, false);
        // Example: a 40-byte KeyAgreeRecipientInfo body gets a one-byte tag and a one-byte length,
        // so xlen becomes 42.
        xlen += buffer.EncodeTagAndLength ((short)128, (short)32, 1,xlen);
        size += xlen;
        break;
      
      case _KEKRI :
        xlen = ((KEKRecipientInfo) this.GetElement ()).Encode (buffer, false);
        xlen += buffer.EncodeTagAndLength ((short)128, (short)32, 2,xlen);
        size += xlen;
        break;
      
      case _PWRI :
        xlen = ((PasswordRecipientInfo) this.GetElement ()).Encode (buffer, false);
        xlen += buffer.EncodeTagAndLength ((short)128, (short)32, 3,xlen);
        size += xlen;
        break;
      
      case _ORI :
        xlen = ((OtherRecipientInfo) this.GetElement ()).Encode (buffer, false);
        xlen += buffer.EncodeTagAndLength ((short)128, (short)32, 4,xlen);
        size += xlen;
        break;
      
      default :
        // Also reached when no alternative was ever set.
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
#endregion RecipientInfo

}
