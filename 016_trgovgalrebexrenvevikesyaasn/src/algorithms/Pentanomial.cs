/*
 * Maps a SEQUENCE of exactly three INTEGER values, k1, k2 and k3, to and from BER. Decode clears
 * all three through Init and reads them strictly in that order. It throws
 * Asn1MissingRequiredException at the first one that is not an INTEGER. Encode writes k3 first
 * into the backward-filling buffer, so the output reads k1, k2, k3, then adds the SEQUENCE header
 * under explicit tagging.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class Pentanomial : Asn1Type {

  static Pentanomial() {
    SetKey2(_algorithmsValues._rtkey);
  }

  /// <summary>
  /// All three are required on the wire; no ordering or range among the values is enforced here.
  /// </summary>
  public Asn1Integer k1;
  public Asn1Integer k2;
  public Asn1Integer k3;

  public Pentanomial () {
    Init();
  }

  public Pentanomial (Asn1Integer k1_,
                      Asn1Integer k2_,
                      Asn1Integer k3_) {
    k1 = k1_;
    k2 = k2_;
    k3 = k3_;
  }

  public Pentanomial (long k1_,
                      long k2_,
                      long k3_) {
    k1 = new Asn1Integer(k1_);
    k2 = new Asn1Integer(k2_);
    k3 = new Asn1Integer(k3_);
  }

  /// <summary>
  /// Leaves every field null, so an instance must be filled by a constructor, by assignment or by
  /// Decode before Encode is called.
  /// </summary>
  public void Init() {
    k1 = null;
    k2 = null;
    k3 = null;
  }

  public override void Decode(Asn1BerDecodeBuffer buffer,
    bool explicitTagging, int implicitLength)
    {
    int bytesDecoded;
    Asn1BerDecodeContext seqContext;
    IntHolder l = new IntHolder();

    bytesDecoded = explicitTagging ?
      MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
    Init();
    seqContext = new Asn1BerDecodeContext(buffer, bytesDecoded);

    // Each element must carry universal tag 2 (INTEGER); the same IntHolder is reused to pass each
    // element's length into its Decode.
    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 2, l, false)) {
      k1 = new Asn1Integer();
      k1.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 2, l, false)) {
      k2 = new Asn1Integer();
      k2.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 2, l, false)) {
      k3 = new Asn1Integer();
      k3.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    // Reverse order matters: encoding k1 first would put it last in the output, while Decode
    // expects k1 first.
    bytesEncoded = k3.Encode(buffer, true);
    totalBytesEncoded += bytesEncoded;

    bytesEncoded = k2.Encode(buffer, true);
    totalBytesEncoded += bytesEncoded;

    bytesEncoded = k1.Encode(buffer, true);
    totalBytesEncoded += bytesEncoded;

    if (explicitTagging) {
      totalBytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytesEncoded);
    }

    return totalBytesEncoded;
  }

  public override void Print (TextWriter _out, string _varName, int _level) {
    Indent (_out, _level);
    _out.WriteLine (_varName + ja.jd.A());

    if (k1 != null) {
      k1.Print (_out, ja.jd.Ig(), _level + 1 );
    }
    if (k2 != null) {
      k2.Print (_out, ja.jd.IH(), _level + 1 );
    }
    if (k3 != null) {
      k3.Print (_out, ja.jd.Ih(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of Pentanomial
}
