/*
 * Maps a SEQUENCE of three optional AlgorithmIdentifier values, each wrapped in its own explicit
 * context tag [0], [1] or [2]. Decode resets all three to null and fills one only if its tag comes
 * next, so a missing field stays null instead of failing. Encode writes the present fields in
 * reverse tag order into the backward-filling buffer, wraps each in its context tag and skips null
 * ones. Print shows only the non-null fields.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
public class RSAES_OAEP_params : Asn1Type {

  static RSAES_OAEP_params() {
    SetKey2(_algorithmsValues._rtkey);
  }

  /// <summary>
  /// Null means the element is absent; no default value is substituted on decode or on encode.
  /// </summary>
  public AlgorithmIdentifier hashAlgorithm;
  public AlgorithmIdentifier maskGenAlgorithm;
  public AlgorithmIdentifier pSourceAlgorithm;

  public RSAES_OAEP_params () {
    Init();
  }

  public RSAES_OAEP_params (AlgorithmIdentifier hashAlgorithm_,
                            AlgorithmIdentifier maskGenAlgorithm_,
                            AlgorithmIdentifier pSourceAlgorithm_) {
    hashAlgorithm = hashAlgorithm_;
    maskGenAlgorithm = maskGenAlgorithm_;
    pSourceAlgorithm = pSourceAlgorithm_;
  }

  public void Init() {
    hashAlgorithm = null;
    maskGenAlgorithm = null;
    pSourceAlgorithm = null;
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

    // The context tag is constructed because the AlgorithmIdentifier sits inside it with its own
    // SEQUENCE header; that header is decoded with explicit tagging, given the wrapper's length.
    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)0, l, true)) {
      hashAlgorithm = new AlgorithmIdentifier();
      hashAlgorithm.Decode (buffer, true, l.mValue);
    }


    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)1, l, true)) {
      maskGenAlgorithm = new AlgorithmIdentifier();
      maskGenAlgorithm.Decode (buffer, true, l.mValue);
    }


    if (seqContext.MatchElemTag ((short)Asn1Tag.CONTEXT_SPECIFIC,
      Asn1Tag.CONSTRUCTED, (int)2, l, true)) {
      pSourceAlgorithm = new AlgorithmIdentifier();
      pSourceAlgorithm.Decode (buffer, true, l.mValue);
    }


    return;
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalBytesEncoded = 0;
    int bytesEncoded;

    // Starting with [2] and ending with [0] makes the output read [0], [1], [2], the order in
    // which Decode looks for them.
    if (pSourceAlgorithm != null) {
      bytesEncoded = pSourceAlgorithm.Encode(buffer, true);
      // The wrapper adds its header to the inner size. For example, a 15-byte AlgorithmIdentifier
      // gets one tag byte and one length byte, so 17 bytes are added to the total.
      bytesEncoded +=
        buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
                                  Asn1Tag.CONSTRUCTED, 2,
                                  bytesEncoded);
      totalBytesEncoded += bytesEncoded;
    }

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
    if (pSourceAlgorithm != null) {
      pSourceAlgorithm.Print (_out, ja.jd.Ii(), _level + 1 );
    }
    Indent (_out, _level);
    _out.WriteLine (ja.jd.b());
  }
} // end of RSAES_OAEP_params
}
