/*
 * Maps a SEQUENCE of a required OCTET STRING nonce and an optional INTEGER that defaults to 12 and
 * is limited to 12 through 16. Init restores that default, so a decoded value without the INTEGER
 * reports 12. Encode leaves the INTEGER out when it compares equal to 12 and range-checks it
 * otherwise. Both directions reject other values with Asn1ConsVioException.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class GCMParameters : Asn1Type {

  static GCMParameters() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public Asn1OctetString aes_nonce;
  public Asn1Integer aes_ICVlen;

  public GCMParameters () {
    Init();
  }

  public GCMParameters (Asn1OctetString aes_nonce_,
                        Asn1Integer aes_ICVlen_) {
    aes_nonce = aes_nonce_;
    aes_ICVlen = aes_ICVlen_;
  }

  /// <summary>
  /// The one-argument constructors fill in the default length of 12 rather than leaving the field
  /// null.
  /// </summary>
  public GCMParameters (Asn1OctetString aes_nonce_) {
    aes_nonce = aes_nonce_;
    aes_ICVlen = new Asn1Integer(12);
  }

  public GCMParameters (byte[] aes_nonce_,
                        long aes_ICVlen_) {
    aes_nonce = new Asn1OctetString(aes_nonce_);
    aes_ICVlen = new Asn1Integer(aes_ICVlen_);
  }

  public GCMParameters (byte[] aes_nonce_) {
    aes_nonce = new Asn1OctetString(aes_nonce_);
    aes_ICVlen = new Asn1Integer(12);
  }

  /// <summary>
  /// Unlike nonce, aes_ICVlen is reset to its default instead of null, so Encode and Print find a
  /// value after Init.
  /// </summary>
  public void Init() {
    aes_nonce = null;
    aes_ICVlen = new Asn1Integer(12);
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

    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 4, l, false)) {
      aes_nonce = new Asn1OctetString();
      aes_nonce.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    // Universal tag 2 (INTEGER) is optional here: if the next element is not an INTEGER, the 12
    // set by Init stays in place.
    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 2, l, false)) {
      aes_ICVlen = new Asn1Integer();
      aes_ICVlen.Decode (buffer, true, l.mValue);
      // Example: a decoded 16 passes, while 11 or 17 throws, carrying the offending value.
      if (aes_ICVlen.mValue != 12 && aes_ICVlen.mValue != 13 &&
          aes_ICVlen.mValue != 14 && aes_ICVlen.mValue != 15 &&
          aes_ICVlen.mValue != 16) {
        throw new Asn1ConsVioException (ja.jd.IF(), aes_ICVlen.mValue);
      }
    }

    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    // A length that compares equal to the default is omitted. Any other value is checked against
    // 12 to 16 before being written, so 17 throws before the nonce is encoded.
    if (!aes_ICVlen.Equals(12)) {

      if (aes_ICVlen.mValue != 12 && aes_ICVlen.mValue != 13 &&
          aes_ICVlen.mValue != 14 && aes_ICVlen.mValue != 15 &&
          aes_ICVlen.mValue != 16) {
        throw new Asn1ConsVioException (ja.jd.IF(), aes_ICVlen.mValue);
      }
      bytesEncoded = aes_ICVlen.Encode(buffer, true);
      totalBytesEncoded += bytesEncoded;

    }

    // The nonce is required and is written after the INTEGER because the buffer fills from the
    // end; it must be non-null here.
    bytesEncoded = aes_nonce.Encode(buffer, true);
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

    if (aes_nonce != null) {
      aes_nonce.Print (_out, ja.jd.If(), _level + 1 );
    }
    if (aes_ICVlen != null) {
      aes_ICVlen.Print (_out, ja.jd.IG(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of GCMParameters
}
