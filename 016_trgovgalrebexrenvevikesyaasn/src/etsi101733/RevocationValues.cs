/*
 * Holds a SEQUENCE of three optional revocation collections (CRLs, basic OCSP responses and other
 * values), each wrapped in an explicit context-specific constructed tag [0], [1] or [2], and reads
 * or writes it in BER. Decode tries the tags in order and leaves absent fields null. Encode writes
 * only non-null fields, last first, so they come out in tag order. Init clears all three fields
 * and is called by the parameterless constructor and at the start of Decode.
 */
using ja;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.cms;
namespace tr.gov.galrebex.renvevik.esya.asn.etsi101733
{
#region RevocationValues

public class RevocationValues : Asn1Type
{ 
    public _SeqOfCertificateList crlVals;
    public _SeqOfBasicOCSPResponse ocspVals;
    public OtherRevVals otherRevVals;

    static RevocationValues() 
    {
        Asn1Type.SetKey2 (_etsi101733Values._rtkey);
    }

    public RevocationValues ()
    {
      this.Init ();
    }

    /// <summary>
    /// Any argument may be null; that field is then left out when encoding.
    /// </summary>
    public RevocationValues (_SeqOfCertificateList crlVals_, _SeqOfBasicOCSPResponse ocspVals_, OtherRevVals otherRevVals_)
    {
        this.crlVals = crlVals_;
        this.ocspVals = ocspVals_;
        this.otherRevVals = otherRevVals_;
    }

    public void Init ()
    {
        crlVals = null;
        ocspVals = null;
        otherRevVals = null;
    }

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    int len = explicitTagging ? 
      Asn1Type.MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

    this.Init ();
    
    Asn1BerDecodeContext _context = new Asn1BerDecodeContext (buffer, len);

    IntHolder lenHolder = new IntHolder ();

    // For the explicit [0], the wrapper's length lands in lenHolder, and the inner SEQUENCE OF is
    // decoded with its own tag, because explicitTagging is true.
    if (_context.MatchElemTag ((short)128, (short)32, 0, lenHolder, true))
    {
      // The byte count taken before decoding lets the check below compare the bytes consumed with
      // the length the [0] header declared. Example: if a definite length of 120 is declared but
      // 118 bytes are consumed, Asn1InvalidLengthException is thrown; an indefinite length skips
      // the check.
      int testLen = buffer.ByteCount;
      this.crlVals = new _SeqOfCertificateList ();
      this.crlVals.Decode (buffer, true, lenHolder.mValue);

      if ((buffer.ByteCount - testLen) != lenHolder.mValue && lenHolder.mValue != Asn1Const.INDEFINITE)
        throw new Asn1InvalidLengthException ();
    }

    if (_context.MatchElemTag ((short)128, (short)32, 1, lenHolder, true))
    {
      int testLen = buffer.ByteCount;
      this.ocspVals = new _SeqOfBasicOCSPResponse ();
      this.ocspVals.Decode (buffer, true, lenHolder.mValue);

      if ((buffer.ByteCount - testLen) != lenHolder.mValue && lenHolder.mValue != Asn1Const.INDEFINITE)
        throw new Asn1InvalidLengthException ();
    }

    if (_context.MatchElemTag ((short)128, (short)32, 2, lenHolder, true))
    {
      int testLen = buffer.ByteCount;
      this.otherRevVals = new OtherRevVals ();
      this.otherRevVals.Decode (buffer, true, lenHolder.mValue);

      if ((buffer.ByteCount - testLen) != lenHolder.mValue && lenHolder.mValue != Asn1Const.INDEFINITE)
        throw new Asn1InvalidLengthException ();
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
      int xLen;



      if (this.otherRevVals != null)
      {
      xLen = this.otherRevVals.Encode (buffer, true);
      // Example: a 200-byte encoded OtherRevVals gets one tag byte plus a two-byte long-form
      // length, since 200 exceeds 127, so xLen grows from 200 to 203.
      xLen += buffer.EncodeTagAndLength ((short)128, (short)32, 2, xLen);

      size += xLen;
      }

      if (this.ocspVals != null)
      {
      xLen = this.ocspVals.Encode (buffer, true);
      xLen += buffer.EncodeTagAndLength ((short)128, (short)32, 1, xLen);

      size += xLen;
      }

      if (this.crlVals != null)
      {
      xLen = this.crlVals.Encode (buffer, true);
      xLen += buffer.EncodeTagAndLength ((short)128, (short)32, 0, xLen);

      size += xLen;
      }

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

    if (this.crlVals != null)
      this.crlVals.Print (_out, jd.gG(), _level + 1);
    if (this.ocspVals != null)
      this.ocspVals.Print (_out, jd.gg(), _level + 1);
    if (this.otherRevVals != null)
      this.otherRevVals.Print (_out, jd.gC(), _level + 1);
    
    this.Indent (_out, _level);
    _out.WriteLine (jd.b());
  }
}
#endregion RevocationValues

}
