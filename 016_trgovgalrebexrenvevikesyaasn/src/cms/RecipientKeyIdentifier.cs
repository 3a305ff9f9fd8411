/*
 * Holds a SEQUENCE of a required subject key identifier, an optional generalized time and an
 * optional OtherKeyAttribute, and reads or writes it in BER. Decode matches the three fields in
 * order by their universal tags and leaves absent optional fields null. Encode skips null optional
 * fields. Init clears all three fields and is called by the parameterless constructor and at the
 * start of every Decode.
 */
using ja;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RecipientKeyIdentifier

public class RecipientKeyIdentifier : Asn1Type
{ 
    public Asn1OctetString subjectKeyIdentifier;
    public Asn1GeneralizedTime date;
    public OtherKeyAttribute other;

    static RecipientKeyIdentifier() 
    {
        Asn1Type.SetKey2 (_cmsValues._rtkey);
    }

    public RecipientKeyIdentifier ()
    {
      this.Init ();
    }

    public RecipientKeyIdentifier (Asn1OctetString subjectKeyIdentifier_, Asn1GeneralizedTime date_, OtherKeyAttribute other_)
    {
        this.subjectKeyIdentifier = subjectKeyIdentifier_;
        this.date = date_;
        this.other = other_;
    }

    /// <summary>
    /// Leaves date and other null, so Encode writes only the identifier.
    /// </summary>
    public RecipientKeyIdentifier (Asn1OctetString subjectKeyIdentifier_)
    {
        this.subjectKeyIdentifier = subjectKeyIdentifier_;
    }

    /// <summary>
    /// Wraps the raw identifier bytes and the time text in their ASN.1 types; other is stored as
    /// given and may be null.
    /// </summary>
    public RecipientKeyIdentifier (byte [] subjectKeyIdentifier_, string date_, OtherKeyAttribute other_)
    {
        this.subjectKeyIdentifier = new Asn1OctetString (subjectKeyIdentifier_);
        this.date = new Asn1GeneralizedTime (date_);
        this.other = other_;
    }

    public RecipientKeyIdentifier (byte [] subjectKeyIdentifier_)
    {
        this.subjectKeyIdentifier = new Asn1OctetString (subjectKeyIdentifier_);
    }

    public void Init ()
    {
        subjectKeyIdentifier = null;
        date = null;
        other = null;
    }


  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    int len = explicitTagging ? 
      Asn1Type.MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

    // Clearing first keeps fields from an earlier decode on a reused object from surviving when
    // optional fields are absent in the new input.
    this.Init ();
    
    Asn1BerDecodeContext _context = new Asn1BerDecodeContext (buffer, len);

    IntHolder lenHolder = new IntHolder ();

    // Universal primitive tag 4 is OCTET STRING. Without it the sequence lacks its required field
    // and Asn1MissingRequiredException is thrown.
    if (_context.MatchElemTag ((short)0, (short)0, 4, lenHolder, false))
    {
      this.subjectKeyIdentifier = new Asn1OctetString ();
      this.subjectKeyIdentifier.Decode (buffer, true, lenHolder.mValue);
    }
    else
      throw new Asn1MissingRequiredException (buffer);

    // Universal tag 24 is GeneralizedTime. If the next element has another tag, date stays null
    // and that element is tried against the SEQUENCE tag below.
    if (_context.MatchElemTag ((short)0, (short)0, 24, lenHolder, false))
    {
      this.date = new Asn1GeneralizedTime (false);
      this.date.Decode (buffer, true, lenHolder.mValue);
    }

    if (_context.MatchElemTag ((short)0, (short)32, 16, lenHolder, false))
    {
      this.other = new OtherKeyAttribute ();
      this.other.Decode (buffer, true, lenHolder.mValue);
    }

    // match end-of-content
    if (explicitTagging && len == Asn1Const.INDEFINITE) 
      Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
  }

  /// <summary>
  /// Fields are written in reverse order because the buffer is filled from the back.
  /// subjectKeyIdentifier is encoded without a null check, so it must be set before Encode.
  /// </summary>
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
      int xLen;



      if (this.other != null)
      {
        xLen = this.other.Encode (buffer, true);
        size += xLen;
      }

      if (this.date != null)
      {
        xLen = this.date.Encode (buffer, true);
        size += xLen;
      }
      xLen = this.subjectKeyIdentifier.Encode (buffer, true);
      size += xLen;

    // encode explicit tagging if present
    if (explicitTagging) {
      size += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, size);
    }

    return size+(0);
  }


  public override void Print (TextWriter _out, string _varName, int _level)
  {
    this.Indent (_out, _level);
    _out.WriteLine (_varName + jd.A());

    if (this.subjectKeyIdentifier != null)
      this.subjectKeyIdentifier.Print (_out, jd.GU(), _level + 1);
    if (this.date != null)
      this.date.Print (_out, jd.Gl(), _level + 1);
    if (this.other != null)
      this.other.Print (_out, jd.ct(), _level + 1);
    
    this.Indent (_out, _level);
    _out.WriteLine (jd.b());
  }
}
#endregion RecipientKeyIdentifier

}
