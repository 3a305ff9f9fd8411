/*
 * Holds either an X.509 CertificateList or an OtherRevocationInfoFormat and reads or writes it in
 * BER. The CRL alternative is recognised by its own universal SEQUENCE tag. The other alternative
 * is implicitly tagged as context-specific constructed [1]. Print writes the held element under
 * the label from ElemName.
 */
using System;
using ja;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RevocationInfoChoice

public class RevocationInfoChoice : Asn1Choice
{ 
    public const byte _CRL = 1;
    public const byte _OTHER = 2;

    static RevocationInfoChoice() 
    {
        Asn1Type.SetKey2 (_cmsValues._rtkey);
    }

    public RevocationInfoChoice ()
    {
    }

    public RevocationInfoChoice (byte choiceId_, Asn1Type element_)
    {
        this.SetElement (choiceId_, element_);
    }

  public override string ElemName
  {
    get {
      switch (this.choiceID)
      {
        case _CRL :
          return jd.gf();
        case _OTHER :
          return jd.ct();
        default :
          return jd.D();
      }
    }
  }

  public void Set_crl (tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList value) 
  {
    this.SetElement (_CRL, value);
    
  }

  public void Set_other (OtherRevocationInfoFormat value) 
  {
    this.SetElement (_OTHER, value);
    
  }


  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    Asn1Tag tag = new Asn1Tag ();
    // Marking the position lets the CRL branch rewind, so CertificateList reads its own SEQUENCE
    // header rather than receiving only its content.
    buffer.Mark ();
    int len = buffer.DecodeTagAndLength (tag);

    if (tag.Equals ((short)0, (short)32, 16)) 
    {
      buffer.Reset ();
      tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList element = new tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList ();
      element.Decode (buffer, true, len);
      this.SetElement (_CRL, element);
      return;
    }

    // The [1] tag replaces the OtherRevocationInfoFormat header, so its body is decoded with
    // explicitTagging false and the length already read.
    if (tag.Equals ((short)128, (short)32, 1)) 
    {
      OtherRevocationInfoFormat element = new OtherRevocationInfoFormat ();
      element.Decode (buffer, false, len);
      this.SetElement (_OTHER, element);
      // For an indefinite [1] length, the closing end-of-contents octets are consumed here, after
      // the body.
      if (len == Asn1Const.INDEFINITE) Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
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
      case _CRL :
        xlen = ((tr.gov.galrebex.renvevik.esya.asn.x509.CertificateList) this.GetElement ()).Encode (buffer, true);
        size += xlen;
        break;
      
      case _OTHER :
        xlen = ((OtherRevocationInfoFormat) this.GetElement ()).Encode (buffer, false);
        // The [1] header is prepended after the body because the buffer is filled back to front
        // and the header needs the body size in xlen.
        xlen += buffer.EncodeTagAndLength ((short)128, (short)32, 1,xlen);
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
#endregion RevocationInfoChoice

}
