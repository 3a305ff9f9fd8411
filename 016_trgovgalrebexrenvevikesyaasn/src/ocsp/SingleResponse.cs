/*
 * Describes the status of one item as a BER SEQUENCE: an identifier, a status choice, a
 * this-update time, and an optional next-update time and extensions. Decode matches the identifier
 * as a universal SEQUENCE, peeks the status tag among three allowed forms, then requires a
 * GeneralizedTime. The two optional parts are read only from constructed [0] and [1] wrappers, and
 * each must fill its wrapper exactly. Encode goes in reverse and writes an optional part only when
 * it is not null. Print lists the fields that are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System;
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class SingleResponse : Asn1Type {
    private const string S01D05FD26EB00A7CE35D18F40779A2C9794C4478 = nameof(S01D05FD26EB00A7CE35D18F40779A2C9794C4478);
    private const string S261D7AE9931BD3F6ADC0C470BA8BF85B72F7796A = nameof(S261D7AE9931BD3F6ADC0C470BA8BF85B72F7796A);
    private const string S39CAEECCE7940182CAFB77C862A5F13934EFF1A4 = nameof(S39CAEECCE7940182CAFB77C862A5F13934EFF1A4);
    private const string S59D516F1332663BD16066D0FAF5AC1EEA2E0F50D = nameof(S59D516F1332663BD16066D0FAF5AC1EEA2E0F50D);
    private const string S7CD68F84606D21DF6A66A2E4F83D880B53FAC9D2 = nameof(S7CD68F84606D21DF6A66A2E4F83D880B53FAC9D2);
    private const string SF2C165C54A8F8A04B56B7FB641432055BAC16F16 = nameof(SF2C165C54A8F8A04B56B7FB641432055BAC16F16);
    private const string SF5CE586D8FCBDB07686010BF0975D90B4185E3A1 = nameof(SF5CE586D8FCBDB07686010BF0975D90B4185E3A1);
    public CertID certID;
    public CertStatus certStatus;
    public Asn1GeneralizedTime thisUpdate;
    public Asn1GeneralizedTime nextUpdate;
    public tr.gov.galrebex.renvevik.esya.asn.x509.Extensions singleExtensions;

    static SingleResponse() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public SingleResponse() {
      Init();
    }

    public SingleResponse(
      CertID certID_,
      CertStatus certStatus_,
      Asn1GeneralizedTime thisUpdate_,
      Asn1GeneralizedTime nextUpdate_,
      tr.gov.galrebex.renvevik.esya.asn.x509.Extensions singleExtensions_
    ) {
      certID = certID_;
      certStatus = certStatus_;
      thisUpdate = thisUpdate_;
      nextUpdate = nextUpdate_;
      singleExtensions = singleExtensions_;
    }

    /// <summary>
    /// Leaves nextUpdate and singleExtensions null, so neither appears in the encoding.
    /// </summary>
    public SingleResponse(
      CertID certID_,
      CertStatus certStatus_,
      Asn1GeneralizedTime thisUpdate_
    ) {
      certID = certID_;
      certStatus = certStatus_;
      thisUpdate = thisUpdate_;
    }

    /// <summary>
    /// Converts both time strings into Asn1GeneralizedTime objects; the three-argument string form
    /// builds no nextUpdate.
    /// </summary>
    public SingleResponse(
      CertID certID_,
      CertStatus certStatus_,
      string thisUpdate_,
      string nextUpdate_,
      tr.gov.galrebex.renvevik.esya.asn.x509.Extensions singleExtensions_
    ) {
      certID = certID_;
      certStatus = certStatus_;
      thisUpdate = new Asn1GeneralizedTime(thisUpdate_);
      nextUpdate = new Asn1GeneralizedTime(nextUpdate_);
      singleExtensions = singleExtensions_;
    }

    public SingleResponse(
      CertID certID_,
      CertStatus certStatus_,
      string thisUpdate_
    ) {
      certID = certID_;
      certStatus = certStatus_;
      thisUpdate = new Asn1GeneralizedTime(thisUpdate_);
    }

    public void Init() {
      certID = null;
      certStatus = null;
      thisUpdate = null;
      nextUpdate = null;
      singleExtensions = null;
    }

    public override void Decode(
      Asn1BerDecodeBuffer buffer,
      bool explicitTagging,
      int implicitLength
    ) {
      int bytesDecoded;

      int totalLength =
        (explicitTagging)
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

      // Init clears all five fields, so optional parts missing from the input stay null.
      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      if (seqContext.MatchElemTag
          ((short)0, (short)32, 16, lenHolder, false)
        ) {
        certID = new CertID();
        certID.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // The status is a choice, so its tag is peeked. Context tag 0 or 2 in primitive form, or 1
      // in constructed form, is accepted. Any other tag, or no bytes left in the sequence, throws
      // Asn1MissingRequiredException.
      if (!seqContext.Expired()) {
        Asn1Tag tag = buffer.PeekTag();
        if (tag.Equals((short)128, (short)0, 0)
            || tag.Equals((short)128, (short)32, 1)
            || tag.Equals((short)128, (short)0, 2)
        ) {
          certStatus = new CertStatus();
          certStatus.Decode(buffer, true, lenHolder.mValue);
        } else {
          throw new Asn1MissingRequiredException(buffer);
        }
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // Universal tag 24 is GeneralizedTime and is required right after the status.
      if (seqContext.MatchElemTag
          ((short)0, (short)0, 24, lenHolder, false)
        ) {
        thisUpdate = new Asn1GeneralizedTime(true);
        thisUpdate.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // The next-update time sits inside an explicit constructed [0]; when the element is absent,
      // nextUpdate keeps its null.
      if (seqContext.MatchElemTag
          ((short)128, (short)32, 0, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        nextUpdate = new Asn1GeneralizedTime(true);
        nextUpdate.Decode(buffer, true, lenHolder.mValue);
        // A length mismatch between the time and its wrapper throws Asn1InvalidLengthException,
        // unless the holder reads -9999.
        if (buffer.ByteCount - bytesDecoded != lenHolder.mValue &&
            lenHolder.mValue != -9999
        ) {
          throw new Asn1InvalidLengthException();
        }
      }

      // Extensions use the constructed [1] wrapper under the same exact-length rule; their absence
      // is not an error.
      if (seqContext.MatchElemTag
          ((short)128, (short)32, 1, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        singleExtensions = new tr.gov.galrebex.renvevik.esya.asn.x509.Extensions();
        singleExtensions.Decode(buffer, true, lenHolder.mValue);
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

      // Encoding starts at the end of the sequence, with extensions and then nextUpdate. Each gets
      // a wrapper header sized from its inner encoding.
      if (singleExtensions != null) {
        totalLength =
          singleExtensions.Encode(buffer, true);
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 1, totalLength);
        encodedLength += totalLength;
      }

      if (nextUpdate != null) {
        totalLength = nextUpdate.Encode(buffer, true);
        // Example: a 15-character time encodes as 17 bytes (tag, length, content), and the A0 11
        // header makes it 19.
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 0, totalLength);
        encodedLength += totalLength;
      }

      // thisUpdate, certStatus and certID have no null checks and must be set before Encode.
      totalLength = thisUpdate.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = certStatus.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = certID.Encode(buffer, true);
      encodedLength += totalLength;

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    /// <summary>
    /// Prints fields in decode order, skipping nulls, with nested values one indent level deeper
    /// than the header and closing lines.
    /// </summary>
    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + SF2C165C54A8F8A04B56B7FB641432055BAC16F16);

      if (certID != null) {
        certID.Print(ps, SF5CE586D8FCBDB07686010BF0975D90B4185E3A1, indent + 1);
      }
      if (certStatus != null) {
        certStatus.Print(ps, S261D7AE9931BD3F6ADC0C470BA8BF85B72F7796A, indent + 1);
      }
      if (thisUpdate != null) {
        thisUpdate.Print(ps, S7CD68F84606D21DF6A66A2E4F83D880B53FAC9D2, indent + 1);
      }
      if (nextUpdate != null) {
        nextUpdate.Print(ps, S01D05FD26EB00A7CE35D18F40779A2C9794C4478, indent + 1);
      }
      if (singleExtensions != null) {
        singleExtensions.Print(ps, S59D516F1332663BD16066D0FAF5AC1EEA2E0F50D, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S39CAEECCE7940182CAFB77C862A5F13934EFF1A4);
    }
  }
}
