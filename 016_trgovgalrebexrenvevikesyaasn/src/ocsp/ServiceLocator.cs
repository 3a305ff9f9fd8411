/*
 * Pairs an issuer name with authority access data as a BER SEQUENCE of two required constructed
 * sequences. Decode demands both in order and throws Asn1MissingRequiredException if either is
 * absent. Encode writes locator before issuer, the reverse of decode, then adds the outer header
 * when explicitTagging is set. Print skips null fields.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class ServiceLocator : Asn1Type {
    private const string S204B6BAB8F3533BFD9765E58D884DCFB160948BB = nameof(S204B6BAB8F3533BFD9765E58D884DCFB160948BB);
    private const string S456454CBA48B9506872F9502682C791F2FB5F426 = nameof(S456454CBA48B9506872F9502682C791F2FB5F426);
    private const string SB31ADAC19739B494EC0AC127F3DC66E5020B95F0 = nameof(SB31ADAC19739B494EC0AC127F3DC66E5020B95F0);
    private const string SC817B97ACD15C05B7CDFFD1BC23148F2CAF85508 = nameof(SC817B97ACD15C05B7CDFFD1BC23148F2CAF85508);
    public tr.gov.galrebex.renvevik.esya.asn.x509.Name issuer;
    public tr.gov.galrebex.renvevik.esya.asn.x509.AuthorityInfoAccessSyntax locator;

    static ServiceLocator() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public ServiceLocator() {
      Init();
    }

    public ServiceLocator(
      tr.gov.galrebex.renvevik.esya.asn.x509.Name issuer_,
      tr.gov.galrebex.renvevik.esya.asn.x509.AuthorityInfoAccessSyntax locator_
    ) {
      issuer = issuer_;
      locator = locator_;
    }

    public void Init() {
      issuer = null;
      locator = null;
    }

    public override void Decode(
      Asn1BerDecodeBuffer buffer,
      bool explicitTagging,
      int implicitLength
    ) {
      int totalLength =
        (explicitTagging)
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      // Both fields match the same universal SEQUENCE tag, so only position tells them apart: the
      // first sequence becomes the issuer, the second the locator.
      if (seqContext.MatchElemTag
          ((short)0, (short)32, 16, lenHolder, false)
        ) {
        issuer = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
        issuer.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      if (seqContext.MatchElemTag
          ((short)0, (short)32, 16, lenHolder, false)
        ) {
        locator = new tr.gov.galrebex.renvevik.esya.asn.x509.AuthorityInfoAccessSyntax();
        locator.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }
    }

    public override int Encode(
      Asn1BerEncodeBuffer buffer,
      bool explicitTagging
    ) {
      int encodedLength = 0;
      int totalLength;

      // Neither field is null-checked, so both must be set before Encode. The returned count is
      // their two encoded lengths plus any outer header.
      totalLength = locator.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = issuer.Encode(buffer, true);
      encodedLength += totalLength;

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    /// <summary>
    /// Writes the header line at indent, each set field one level deeper, and the closing line back
    /// at indent. Output follows the decode order, not the encode order.
    /// </summary>
    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + SC817B97ACD15C05B7CDFFD1BC23148F2CAF85508);

      if (issuer != null) {
        issuer.Print(ps, SB31ADAC19739B494EC0AC127F3DC66E5020B95F0, indent + 1);
      }
      if (locator != null) {
        locator.Print(ps, S456454CBA48B9506872F9502682C791F2FB5F426, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S204B6BAB8F3533BFD9765E58D884DCFB160948BB);
    }
  }
}
