/*
 * Maps a two-part ASN.1 SEQUENCE to and from BER: an OBJECT IDENTIFIER followed by one element of
 * any type. Decode resets both fields through Init, then reads them in order and fails if either
 * is absent. Encode writes them into the buffer last-first and then adds the SEQUENCE header, and
 * Print shows only the fields that are set.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class FieldID : Asn1Type {

  static FieldID() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public Asn1ObjectIdentifier fieldType;
  public Asn1OpenType parameters;

  public FieldID () {
    Init();
  }

  public FieldID (Asn1ObjectIdentifier fieldType_,
                  Asn1OpenType parameters_) {
    fieldType = fieldType_;
    parameters = parameters_;
  }

  public FieldID (int[] fieldType_,
                  Asn1OpenType parameters_) {
    fieldType = new Asn1ObjectIdentifier(fieldType_);
    parameters = parameters_;
  }

  public void Init() {
    fieldType = null;
    parameters = null;
  }

  public override void Decode(Asn1BerDecodeBuffer buffer,
    bool explicitTagging, int implicitLength)
    {
    int bytesDecoded;
    Asn1BerDecodeContext seqContext;
    IntHolder l = new IntHolder();

    // With explicit tagging the SEQUENCE tag is consumed here and its length returned; otherwise
    // the given implicitLength is used as the content length.
    bytesDecoded = explicitTagging ?
      MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
    Init();
    seqContext = new Asn1BerDecodeContext(buffer, bytesDecoded);

    // Universal tag 6 is OBJECT IDENTIFIER; anything else in first position counts as a missing
    // required field.
    if (seqContext.MatchElemTag ((short)Asn1Tag.UNIVERSAL,
      Asn1Tag.PRIMITIVE, 6, l, false)) {
      fieldType = new Asn1ObjectIdentifier();
      fieldType.Decode (buffer, true, l.mValue);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    // The second element is decoded as an open type, so any element that follows is accepted; only
    // an exhausted SEQUENCE fails.
    if (seqContext.Expired() == false) {
      parameters = new Asn1OpenType();
      parameters.Decode (buffer, true, 0);
    }
    else {
      throw new Asn1MissingRequiredException(buffer);
    }

    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    // Both fields must be non-null here, since Init leaves them null. parameters goes first
    // because the buffer fills from the end, so it lands after fieldType in the output.
    bytesEncoded = parameters.Encode(buffer, true);
    totalBytesEncoded += bytesEncoded;

    bytesEncoded = fieldType.Encode(buffer, true);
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

    if (fieldType != null) {
      fieldType.Print (_out, ja.jd.Ie(), _level + 1 );
    }
    if (parameters != null) {
      parameters.Print (_out, ja.jd.F(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of FieldID
}
