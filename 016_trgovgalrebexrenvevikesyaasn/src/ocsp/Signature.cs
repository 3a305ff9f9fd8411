/*
 * Carries an algorithm identifier, a bit-string signature value and an optional certificate list
 * as a BER SEQUENCE. Decode requires the first two, as a universal SEQUENCE and a universal BIT
 * STRING. It reads certificates only from a constructed [0] wrapper and checks that they fill it
 * exactly. Encode runs backwards from the optional certificates to the algorithm and adds the
 * SEQUENCE header last. Print dumps the fields that are set.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class Signature : Asn1Type {
    private const string S57E00E92F268DAAD7631CBB90F07D65E63D29A16 = nameof(S57E00E92F268DAAD7631CBB90F07D65E63D29A16);
    private const string S59B4E639B7E341762ACF55A401C695ED8E795202 = nameof(S59B4E639B7E341762ACF55A401C695ED8E795202);
    private const string S7ADDD0528A77B5D58D1611A7A00301D9E9ACA253 = nameof(S7ADDD0528A77B5D58D1611A7A00301D9E9ACA253);
    private const string S7AEA88C071119273CEA60FF3AB22E0ECFED01379 = nameof(S7AEA88C071119273CEA60FF3AB22E0ECFED01379);
    private const string S95F8229B7EC222AC49288914CB442F542E87116F = nameof(S95F8229B7EC222AC49288914CB442F542E87116F);
    public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm;
    public Asn1BitString signature;
    public _SeqOfCertificate certs;

    static Signature() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public Signature() {
      Init();
    }

    public Signature(
      tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_,
      Asn1BitString signature_,
      _SeqOfCertificate certs_
    ) {
      signatureAlgorithm = signatureAlgorithm_;
      signature = signature_;
      certs = certs_;
    }

    /// <summary>
    /// Leaves certs null, so Encode omits the [0] part.
    /// </summary>
    public Signature(
      tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier signatureAlgorithm_,
      Asn1BitString signature_
    ) {
      signatureAlgorithm = signatureAlgorithm_;
      signature = signature_;
    }

    public void Init() {
      signatureAlgorithm = null;
      signature = null;
      certs = null;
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

      // Resetting first means a decode without a [0] element always ends with certs null.
      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      if (seqContext.MatchElemTag
          ((short)0, (short)32, 16, lenHolder, false)
        ) {
        signatureAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
        signatureAlgorithm.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // Universal tag 3 is BIT STRING. Any other tag right after the algorithm throws, even if a
      // bit string follows later.
      if (seqContext.MatchElemTag
          ((short)0, (short)0, 3, lenHolder, false)
        ) {
        signature = new Asn1BitString();
        signature.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      // A missing [0] is not an error.
      if (seqContext.MatchElemTag
          ((short)128, (short)32, 0, lenHolder, true)
        ) {
        bytesDecoded = buffer.ByteCount;
        certs = new _SeqOfCertificate();
        certs.Decode(buffer, true, lenHolder.mValue);
        // The list must consume exactly the wrapper's length, or Asn1InvalidLengthException is
        // thrown, unless the holder reads -9999.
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

      // The list is encoded first so its length is known when the [0] header goes on. Example: a
      // 300-byte list gets the 4-byte header A0 82 01 2C in long length form, contributing 304.
      if (certs != null) {
        totalLength = certs.Encode(buffer, true);
        totalLength +=
          buffer.EncodeTagAndLength((short)128, (short)32, 0, totalLength);
        encodedLength += totalLength;
      }

      // signature and signatureAlgorithm have no null checks and must be set.
      totalLength = signature.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = signatureAlgorithm.Encode(buffer, true);
      encodedLength += totalLength;

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + S7ADDD0528A77B5D58D1611A7A00301D9E9ACA253);

      if (signatureAlgorithm != null) {
        signatureAlgorithm.Print(ps, S95F8229B7EC222AC49288914CB442F542E87116F, indent + 1);
      }
      if (signature != null) {
        signature.Print(ps, S57E00E92F268DAAD7631CBB90F07D65E63D29A16, indent + 1);
      }
      if (certs != null) {
        certs.Print(ps, S7AEA88C071119273CEA60FF3AB22E0ECFED01379, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S59B4E639B7E341762ACF55A401C695ED8E795202);
    }
  }
}
