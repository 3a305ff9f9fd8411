/*
 * An IA5 string limited to 1 to 128 characters. The limit is checked after decoding and again
 * before encoding, so an out-of-range value, such as an empty string, throws Asn1ConsVioException
 * in either direction.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using Com.Objsys.Asn1.Runtime;

public class EmailAddress : Asn1IA5String {
  static EmailAddress() {
    Asn1Type.SetKey2(_ExplicitValues._rtkey);
  }
  public EmailAddress() {
  }
  public EmailAddress(String value_) : base(value_) {
  }
  public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, 
                     int implicitLength) {
    base.Decode(buffer, explicitTagging, implicitLength);
    if (Length < 1 || Length > 128)
      throw new Asn1ConsVioException("EmailAddress", Length);
  }
  public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    // Checked before anything is written to the buffer.
    if (Length < 1 || Length > 128)
      throw new Asn1ConsVioException("EmailAddress", Length);
    return base.Encode(buffer, explicitTagging);
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
