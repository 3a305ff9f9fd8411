/*
 * Holds a two-field BER SEQUENCE: an object identifier, then an octet string whose bytes are not
 * interpreted here. Decode clears both fields and then requires them in that order. It throws
 * Asn1MissingRequiredException if either one is missing. Encode writes the fields last to first
 * and then adds the SEQUENCE header, once the content length is known. Print writes an indented
 * dump that skips null fields.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {
  using System.IO;
  using Com.Objsys.Asn1.Runtime;

  public class ResponseBytes : Asn1Type {
    private const string S1FD43D2A8A423018B2108839572242EBC4F06F0E = nameof(S1FD43D2A8A423018B2108839572242EBC4F06F0E);
    private const string S25C8FC590E9651058AF05F75C189AD1B6B5F31CA = nameof(S25C8FC590E9651058AF05F75C189AD1B6B5F31CA);
    private const string S4232CDAB8D55030AA64C97096E33C19E8607CF3F = nameof(S4232CDAB8D55030AA64C97096E33C19E8607CF3F);
    private const string SBF5F16CDE8FC17A04A7475D2814DA2CF7A07163A = nameof(SBF5F16CDE8FC17A04A7475D2814DA2CF7A07163A);
    public Asn1ObjectIdentifier responseType;
    public Asn1OctetString response;

    /// <summary>
    /// Runs once for the type before its first use and passes _ocspValues._rtkey to
    /// Asn1Type.SetKey2; every class in this namespace shown here does the same.
    /// </summary>
    static ResponseBytes() {
      Asn1Type.SetKey2(_ocspValues._rtkey);
    }

    public ResponseBytes() {
      Init();
    }

    public ResponseBytes(
      Asn1ObjectIdentifier responseType_,
      Asn1OctetString response_
    ) {
      responseType = responseType_;
      response = response_;
    }

    public ResponseBytes(
      int[] responseType_,
      byte[] response_
    ) {
      responseType = new Asn1ObjectIdentifier(responseType_);
      response = new Asn1OctetString(response_);
    }

    public void Init() {
      responseType = null;
      response = null;
    }

    public override void Decode(
      Asn1BerDecodeBuffer buffer,
      bool explicitTagging,
      int implicitLength
    ) {
      // When explicitTagging is false, the caller has already read the SEQUENCE tag and passes its
      // content length in implicitLength.
      int totalLength =
        (explicitTagging)
          ? MatchTag(buffer, Asn1Tag.SEQUENCE)
          : implicitLength;

      Init();
      Asn1BerDecodeContext seqContext =
        new Asn1BerDecodeContext(buffer, totalLength);

      IntHolder lenHolder = new IntHolder();
      // Universal primitive tag 6 is OBJECT IDENTIFIER and universal tag 4 is OCTET STRING; a
      // different tag at either position fails the whole decode.
      if (seqContext.MatchElemTag
          ((short)0, (short)0, 6, lenHolder, false)
        ) {
        responseType = new Asn1ObjectIdentifier();
        responseType.Decode(buffer, true, lenHolder.mValue);
      } else {
        throw new Asn1MissingRequiredException(buffer);
      }

      if (seqContext.MatchElemTag
          ((short)0, (short)0, 4, lenHolder, false)
        ) {
        response = new Asn1OctetString();
        response.Decode(buffer, true, lenHolder.mValue);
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

      // Neither field is null-checked, so both must be set. Example: a 5-byte octet string takes 7
      // bytes (tag, length, content) and an OID with 9 content bytes takes 11. That makes 18, the
      // SEQUENCE header adds 2, and 20 is returned.
      totalLength = response.Encode(buffer, true);
      encodedLength += totalLength;

      totalLength = responseType.Encode(buffer, true);
      encodedLength += totalLength;

      if (explicitTagging) {
        encodedLength +=
          buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength);
      }
      return encodedLength;
    }

    public override void Print(TextWriter ps, string varName, int indent) {
      Indent(ps, indent);
      ps.WriteLine(varName + S25C8FC590E9651058AF05F75C189AD1B6B5F31CA);

      if (responseType != null) {
        responseType.Print(ps, S1FD43D2A8A423018B2108839572242EBC4F06F0E, indent + 1);
      }
      if (response != null) {
        response.Print(ps, SBF5F16CDE8FC17A04A7475D2814DA2CF7A07163A, indent + 1);
      }
      Indent(ps, indent); ps.WriteLine(S4232CDAB8D55030AA64C97096E33C19E8607CF3F);
    }
  }
}
