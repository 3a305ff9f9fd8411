/*
 * Holds a revocation time and an optional reason code as a BER SEQUENCE. Decode requires the time
 * as a universal GeneralizedTime. It accepts the reason only inside a constructed [0] wrapper,
 * reading it as an enumerated integer and mapping it through CRLReason.ValueOf. Encode writes the
 * wrapped reason first when it is set, then the time, then the optional outer header. Print lists
 * the fields that are not null.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class RevokedInfo : Asn1Type {
    private const string S1BAA80549A7E2D0A9B004389445227DCC024E7F3 = nameof(S1BAA80549A7E2D0A9B004389445227DCC024E7F3);
    private const string S6A81B789B85A094B41875F4E33D293A361AF0E9F = nameof(S6A81B789B85A094B41875F4E33D293A361AF0E9F);
    private const string SA955EC8C1B10542FD2D2C67F0FE7B11525F72B29 = nameof(SA955EC8C1B10542FD2D2C67F0FE7B11525F72B29);
    private const string SCD7A875AEE4A1C29C50C9381EE59CF1903626DDC = nameof(SCD7A875AEE4A1C29C50C9381EE59CF1903626DDC);
    public Asn1GeneralizedTime revocationTime;
    public tr.gov.galrebex.renvevik.esya.asn.x509.CRLReason revocationReason;

    static RevokedInfo() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public RevokedInfo() {
      Init();
    }

    public RevokedInfo(
      Asn1GeneralizedTime revocationTime_,
      tr.gov.galrebex.renvevik.esya.asn.x509.CRLReason revocationReason_
    ) {
      revocationTime = revocationTime_;
      revocationReason = revocationReason_;
    }

    /// <summary>
    /// Leaves revocationReason null, so Encode writes only the time.
    /// </summary>
    public RevokedInfo(
      Asn1GeneralizedTime revocationTime_
    ) {
      revocationTime = revocationTime_;
    }

    public RevokedInfo(
      string revocationTime_,
      tr.gov.galrebex.renvevik.esya.asn.x509.CRLReason revocationReason_
    ) {
      revocationTime = new Asn1GeneralizedTime(revocationTime_);
      revocationReason = revocationReason_;
    }

    public RevokedInfo(
      string revocationTime_
    ) {
      revocationTime = new Asn1GeneralizedTime(revocationTime_);
    }

    public void Init() {
      revocationTime = null;
      revocationReason = null;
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

      // Clearing first leaves revocationReason null whenever the optional [0] element is absent.
      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      // A missing time at the start of the sequence throws Asn1MissingRequiredException before the
      // reason is looked at.
      if (seqContext.MatchElemTag
          ((short)0, (short)0, 24, lenHolder, false)
        ) {
        revocationTime = new Asn1GeneralizedTime(true);
        revocationTime.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // If the next element is not a constructed [0], the reason stays null and no error is
      // raised.
      if (seqContext.MatchElemTag
          ((short)128, (short)32, 0, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        // Inside the wrapper the value carries the universal ENUMERATED tag. Which integers
        // CRLReason.ValueOf accepts is decided by that type.
        int decodedValue =
          buffer.DecodeEnumValue
          (Asn1Enumerated._TAG, true, lenHolder.mValue);
        revocationReason =
          tr.gov.galrebex.renvevik.esya.asn.x509.CRLReason.ValueOf
          (decodedValue);
        // The enumerated value must fill the wrapper's length exactly, or
        // Asn1InvalidLengthException is thrown; a holder value of -9999 skips this check.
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

      // The reason's own length is computed first so the [0] header, written after it, can carry
      // that length. Example: a 3-byte reason plus a 2-byte header adds 5.
      if (revocationReason != null) {
        totalLength = revocationReason.Encode(buffer, true);
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 0, totalLength);
        encodedLength += totalLength;
      }

      // revocationTime is encoded without a null check and must be set.
      totalLength = revocationTime.Encode(buffer, true);
      encodedLength += totalLength;

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + SCD7A875AEE4A1C29C50C9381EE59CF1903626DDC);

      if (revocationTime != null) {
        revocationTime.Print(ps, S6A81B789B85A094B41875F4E33D293A361AF0E9F, indent + 1);
      }
      if (revocationReason != null) {
        revocationReason.Print(ps, SA955EC8C1B10542FD2D2C67F0FE7B11525F72B29, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S1BAA80549A7E2D0A9B004389445227DCC024E7F3);
    }
  }
}
