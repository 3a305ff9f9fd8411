/*
 * Models a BER SEQUENCE of five fields: a version, a responder identifier, a production time, a
 * nested list of single responses and optional extensions. Decode reads them in order through an
 * Asn1BerDecodeContext that limits tag matching to the sequence's length. The version and the
 * extensions sit inside context-specific constructed wrappers [0] and [1] and may be absent; the
 * other three are required. Encode walks the same fields backwards, leaves out a version equal to
 * 0 and leaves out null extensions. Print dumps each set field one level deeper than its header
 * line.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System;
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class ResponseData : Asn1Type {
    private const string S1D849D46C08D057FC072FA48D501096B287A2DFA = nameof(S1D849D46C08D057FC072FA48D501096B287A2DFA);
    private const string S24256ECDD37DF39C41862C7D9697482C9AD71D5C = nameof(S24256ECDD37DF39C41862C7D9697482C9AD71D5C);
    private const string S428DD4E148069391B324987B09D156C6F773E676 = nameof(S428DD4E148069391B324987B09D156C6F773E676);
    private const string S59D0AF216F9627D1200ED1548DEEF2FB19C487B0 = nameof(S59D0AF216F9627D1200ED1548DEEF2FB19C487B0);
    private const string SC5543B5A164DC70E91BAC860D25D99211C326861 = nameof(SC5543B5A164DC70E91BAC860D25D99211C326861);
    private const string SD53B974B0FC74D4AA4064B20D1806F9B0935EDD6 = nameof(SD53B974B0FC74D4AA4064B20D1806F9B0935EDD6);
    private const string SDA5A7ACC9598BF6ADC1F57FFB062F43785D89A66 = nameof(SDA5A7ACC9598BF6ADC1F57FFB062F43785D89A66);
    /// <summary>
    /// Init and the constructors without a version argument set this to Version(0). A decode that
    /// finds no [0] element therefore still leaves a value here.
    /// </summary>
    public Version version;
    public ResponderID responderID;
    public Asn1GeneralizedTime producedAt;
    public _SeqOfSingleResponse responses;
    public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions responseExtensions;

    static ResponseData() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public ResponseData() {
      Init();
    }

    public ResponseData(
      Version version_,
      ResponderID responderID_,
      Asn1GeneralizedTime producedAt_,
      _SeqOfSingleResponse responses_,
      tr.gov.galrebex.renvevik.esya.asn.x509.Extensions responseExtensions_
    ) {
      version = version_;
      responderID = responderID_;
      producedAt = producedAt_;
      responses = responses_;
      responseExtensions = responseExtensions_;
    }

    /// <summary>
    /// Leaves responseExtensions null, so Encode writes no [1] wrapper.
    /// </summary>
    public ResponseData(
      ResponderID responderID_,
      Asn1GeneralizedTime producedAt_,
      _SeqOfSingleResponse responses_
    ) {
      version = new Version(0);
      responderID = responderID_;
      producedAt = producedAt_;
      responses = responses_;
    }

    /// <summary>
    /// Wraps the numeric version in a Version and builds producedAt from its string form through
    /// Asn1GeneralizedTime.
    /// </summary>
    public ResponseData(
      long version_,
      ResponderID responderID_,
      string producedAt_,
      _SeqOfSingleResponse responses_,
      tr.gov.galrebex.renvevik.esya.asn.x509.Extensions responseExtensions_
    ) {
      version = new Version(version_);
      responderID = responderID_;
      producedAt = new Asn1GeneralizedTime(producedAt_);
      responses = responses_;
      responseExtensions = responseExtensions_;
    }

    public ResponseData(
      ResponderID responderID_,
      string producedAt_,
      _SeqOfSingleResponse responses_
    ) {
      version = new Version(0);
      responderID = responderID_;
      producedAt = new Asn1GeneralizedTime(producedAt_);
      responses = responses_;
    }

    public void Init() {
      version = new Version(0);
      responderID = null;
      producedAt = null;
      responses = null;
      responseExtensions = null;
    }

    public override void Decode(
      Asn1BerDecodeBuffer buffer,
      bool explicitTagging,
      int implicitLength
    ) {
      Asn1Tag tag;
      int bytesDecoded;

      int totalLength =
        (explicitTagging)
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

      // Clearing first means no field from an earlier decode of this object survives. Absent
      // optional parts end up as null, or as 0 for the version.
      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      // Class 128 with the constructed bit 32 and tag 0 is the explicit [0] wrapper around the
      // version; if it is not the next element, the version keeps its Init value.
      if (seqContext.MatchElemTag
          ((short)128, (short)32, 0, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        version = new Version();
        version.Decode(buffer, true, lenHolder.mValue);
        // The inner value must use exactly the wrapper's declared length, or
        // Asn1InvalidLengthException is thrown. The check is skipped when the holder reads -9999.
        if (buffer.ByteCount - bytesDecoded != lenHolder.mValue &&
            lenHolder.mValue != -9999
        ) {
          throw new Asn1InvalidLengthException();
        }
      }

      // The responder identifier is a choice, so its tag is peeked rather than matched. Only
      // constructed [1] or [2] is accepted; any other tag, or an exhausted sequence, throws.
      if (!seqContext.Expired()) {
        tag = buffer.PeekTag();
        if (tag.Equals((short)128, (short)32, 1)
            || tag.Equals((short)128, (short)32, 2)
        ) {
          responderID = new ResponderID();
          responderID.Decode(buffer, true, lenHolder.mValue);
        } else {
          throw new Asn1MissingRequiredException(buffer);
        }
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      if (seqContext.MatchElemTag
          ((short)0, (short)0, 24, lenHolder, false)
        ) {
        // Universal tag 24 is GeneralizedTime; without it the decode stops with
        // Asn1MissingRequiredException.
        producedAt = new Asn1GeneralizedTime(true);
        producedAt.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // Tag 16 with the constructed bit is a universal SEQUENCE, decoded here as the list of
      // single responses.
      if (seqContext.MatchElemTag
          ((short)0, (short)32, 16, lenHolder, false)
        ) {
        responses = new _SeqOfSingleResponse();
        responses.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      if (seqContext.MatchElemTag
          ((short)128, (short)32, 1, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        responseExtensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
        responseExtensions.Decode(buffer, true, lenHolder.mValue);
        if (buffer.ByteCount - bytesDecoded != lenHolder.mValue &&
            lenHolder.mValue != -9999
        ) {
          throw new Asn1InvalidLengthException();
        }
      }
    }

    public override int Encode(
      Asn1BerEncodeBuffer buffer,
      bool explicitTagging
    ) {
      int encodedLength = 0;
      int totalLength;

      // Encoding runs backwards, from extensions to version, adding each part's byte count to
      // encodedLength. The [1] header is sized from the extensions' own encoded length, which is
      // why it is written after them.
      if (responseExtensions != null) {
        totalLength =
          responseExtensions.Encode(buffer, true);
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 1, totalLength);
        encodedLength += totalLength;
      }

      // responses, producedAt and responderID are encoded without null checks and must all be set.
      totalLength = responses.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = producedAt.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = responderID.Encode(buffer, true);
      encodedLength += totalLength;

      // A version of 0 is left out entirely, which matches the decoder reading a missing [0] as 0.
      // Example: version 1 takes 3 bytes as an INTEGER, and the [0] header A0 03 brings it to 5.
      if (!version.Equals(0)) {
        totalLength = version.Encode(buffer, true);
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 0, totalLength);
        encodedLength += totalLength;
      }

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + S1D849D46C08D057FC072FA48D501096B287A2DFA);

      if (version != null) {
        version.Print(ps, S428DD4E148069391B324987B09D156C6F773E676, indent + 1);
      }
      if (responderID != null) {
        responderID.Print(ps, SC5543B5A164DC70E91BAC860D25D99211C326861, indent + 1);
      }
      if (producedAt != null) {
        producedAt.Print(ps, S59D0AF216F9627D1200ED1548DEEF2FB19C487B0, indent + 1);
      }
      if (responses != null) {
        responses.Print(ps, SD53B974B0FC74D4AA4064B20D1806F9B0935EDD6, indent + 1);
      }
      if (responseExtensions != null) {
        responseExtensions.Print(ps, SDA5A7ACC9598BF6ADC1F57FFB062F43785D89A66, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S24256ECDD37DF39C41862C7D9697482C9AD71D5C);
    }
  }
}
