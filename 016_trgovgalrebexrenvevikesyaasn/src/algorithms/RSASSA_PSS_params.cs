/*
 * Maps a SEQUENCE of four optional elements in explicit context tags [0] to [3]: two
 * AlgorithmIdentifier values and two INTEGERs with defaults of 20 and 1. Init sets the algorithms
 * to null and the INTEGERs to their defaults, so Decode leaves any absent element at that reset
 * value. Each present element is decoded and then checked to have used exactly its wrapper's
 * length. Encode works backward from [3] to [0], skipping INTEGERs that compare equal to their
 * defaults and algorithms that are null.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class RSASSA_PSS_params : Asn1Type {

  static RSASSA_PSS_params() {
    SetKey2(_algorithmsValues._rtkey);
  }

  public AlgorithmIdentifier hashAlgorithm;
  public AlgorithmIdentifier maskGenAlgorithm;
  /// <summary>
  /// After Init both INTEGERs hold a value; a default is expressed by the value itself, not by
  /// null.
  /// </summary>
  public Asn1Integer saltLength;
  public Asn1Integer trailerField;

  public RSASSA_PSS_params () {
    Init();
  }

  public RSASSA_PSS_params (AlgorithmIdentifier hashAlgorithm_,
                            AlgorithmIdentifier maskGenAlgorithm_,
                            Asn1Integer saltLength_,
                            Asn1Integer trailerField_) {
    hashAlgorithm = hashAlgorithm_;
    maskGenAlgorithm = maskGenAlgorithm_;
    saltLength = saltLength_;
    trailerField = trailerField_;
  }

  public RSASSA_PSS_params (AlgorithmIdentifier hashAlgorithm_,
                            AlgorithmIdentifier maskGenAlgorithm_,
                            long saltLength_,
                            long trailerField_) {
    hashAlgorithm = hashAlgorithm_;
    maskGenAlgorithm = maskGenAlgorithm_;
    saltLength = new Asn1Integer(saltLength_);
    trailerField = new Asn1Integer(trailerField_);
  }

  public void Init() {
    hashAlgorithm = null;
    maskGenAlgorithm = null;
    saltLength = new Asn1Integer(20);
    trailerField = new Asn1Integer(1);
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

    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)0, l, true)) {
      // The buffer's byte count before and after the inner decode gives how many bytes the element
      // really used.
      int length1 = buffer.ByteCount;
      hashAlgorithm = new AlgorithmIdentifier();
      hashAlgorithm.Decode (buffer, true, l.mValue);
      // Example: a [2] wrapper of length 3 holding a 3-byte INTEGER passes, but if the INTEGER
      // used only 2 bytes, Asn1InvalidLengthException is thrown. The check is skipped when the
      // reported length is -9999.
      if (( buffer.ByteCount - length1) != l.mValue && l.mValue != -9999 ) {
        throw new Asn1InvalidLengthException();
      }
    }


    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)1, l, true)) {
      int length2 = buffer.ByteCount;
      maskGenAlgorithm = new AlgorithmIdentifier();
      maskGenAlgorithm.Decode (buffer, true, l.mValue);
      if (( buffer.ByteCount - length2) != l.mValue && l.mValue != -9999 ) {
        throw new Asn1InvalidLengthException();
      }
    }


    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)2, l, true)) {
      int length3 = buffer.ByteCount;
      saltLength = new Asn1Integer();
      saltLength.Decode (buffer, true, l.mValue);
      if (( buffer.ByteCount - length3) != l.mValue && l.mValue != -9999 ) {
        throw new Asn1InvalidLengthException();
      }
    }


    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)3, l, true)) {
      int length4 = buffer.ByteCount;
      trailerField = new Asn1Integer();
      trailerField.Decode (buffer, true, l.mValue);
      if (( buffer.ByteCount - length4) != l.mValue && l.mValue != -9999 ) {
        throw new Asn1InvalidLengthException();
      }
    }


    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    // trailerField is written only when it does not compare equal to 1, so an instance built with
    // 1 encodes the same as one left at the default.
    if (!trailerField.Equals(1)) {

      bytesEncoded = trailerField.Encode(buffer, true);
      bytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
                                  Asn1Tag.CONSTRUCTED, 3,
                                  bytesEncoded);
      totalBytesEncoded += bytesEncoded;

    }

    // The same rule applies to saltLength with its default of 20: a value of 32 is written as [2]
    // around an INTEGER, while 20 is left out.
    if (!saltLength.Equals(20)) {

      bytesEncoded = saltLength.Encode(buffer, true);
      bytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
                                  Asn1Tag.CONSTRUCTED, 2,
                                  bytesEncoded);
      totalBytesEncoded += bytesEncoded;

    }

    // Null algorithms are simply omitted, since there is no default object to compare against.
    if (maskGenAlgorithm != null) {
      bytesEncoded = maskGenAlgorithm.Encode(buffer, true);
      bytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
                                  Asn1Tag.CONSTRUCTED, 1,
                                  bytesEncoded);
      totalBytesEncoded += bytesEncoded;
    }

    if (hashAlgorithm != null) {
      bytesEncoded = hashAlgorithm.Encode(buffer, true);
      bytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
                                  Asn1Tag.CONSTRUCTED, 0,
                                  bytesEncoded);
      totalBytesEncoded += bytesEncoded;
    }

    // The SEQUENCE header is added only under explicit tagging; otherwise the returned count
    // covers the contents alone.
    if (explicitTagging) {
      totalBytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalBytesEncoded);
    }

    return totalBytesEncoded;
  }

  public override void Print (TextWriter _out, string _varName, int _level) {
    Indent (_out, _level);
    _out.WriteLine (_varName + ja.jd.A());

    if (hashAlgorithm != null) {
      hashAlgorithm.Print (_out, ja.jd.DQ(), _level + 1 );
    }
    if (maskGenAlgorithm != null) {
      maskGenAlgorithm.Print (_out, ja.jd.II(), _level + 1 );
    }
    if (saltLength != null) {
      saltLength.Print (_out, ja.jd.IJ(), _level + 1 );
    }
    if (trailerField != null) {
      trailerField.Print (_out, ja.jd.Ij(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of RSASSA_PSS_params
}
