/*
 * Maps a SEQUENCE of a required BIT STRING seed followed by a required INTEGER counter. Decode
 * clears both through Init and then insists on each in order. It throws
 * Asn1MissingRequiredException if either is not where expected. Encode writes the counter before
 * the seed into the backward-filling buffer so the output matches that order, then adds the
 * SEQUENCE header under explicit tagging.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class ValidationParms : Asn1Type {

  static ValidationParms() {
    SetKey2(_algorithmsValues._rtkey);
  }

  /// <summary>
  /// Both stay null after Init and must be set before Encode, which calls into each without
  /// checking.
  /// </summary>
  public Asn1BitString seed;
  public Asn1Integer pgenCounter;

  public ValidationParms () {
    Init();
  }

  public ValidationParms (Asn1BitString seed_,
                          Asn1Integer pgenCounter_) {
    seed = seed_;
    pgenCounter = pgenCounter_;
  }

  /// <summary>
  /// Only the counter has a long overload; the seed must already be an Asn1BitString.
  /// </summary>
  public ValidationParms (Asn1BitString seed_,
                          long pgenCounter_) {
    seed = seed_;
    pgenCounter = new Asn1Integer(pgenCounter_);
  }

  public void Init() {
    seed = null;
    pgenCounter = null;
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

    // Universal tag 3 is BIT STRING and tag 2 below is INTEGER. The order is fixed, so a SEQUENCE
    // that starts with the INTEGER fails at the seed check.
    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 3, l, false)) {
      seed = new Asn1BitString();
      seed.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 2, l, false)) {
      pgenCounter = new Asn1Integer();
      pgenCounter.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    bytesEncoded = pgenCounter.Encode(buffer, true);
    totalBytesEncoded += bytesEncoded;

    bytesEncoded = seed.Encode(buffer, true);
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

    if (seed != null) {
      seed.Print (_out, ja.jd.hy(), _level + 1 );
    }
    if (pgenCounter != null) {
      pgenCounter.Print (_out, ja.jd.IK(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of ValidationParms
}
