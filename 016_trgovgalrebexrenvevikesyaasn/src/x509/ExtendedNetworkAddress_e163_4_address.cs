/*
 * Holds a required numeric-string number (1 to 15 characters, context tag [0]) and an optional
 * numeric-string sub_address (1 to 40 characters, tag [1]), and converts them to and from BER.
 * Decode matches each tag in order and checks each string's length and the byte count it consumed.
 * Encode applies the same length rules and writes sub_address before number, because the buffer is
 * filled from the end. Init resets both fields, and Decode calls it first so a missing sub_address
 * stays null.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

public class ExtendedNetworkAddress_e163_4_address : Asn1Type {

  public Asn1NumericString   number;
  public Asn1NumericString   sub_address;
  static ExtendedNetworkAddress_e163_4_address() {
    Asn1Type.SetKey2(_ExplicitValues._rtkey);
  }
  public ExtendedNetworkAddress_e163_4_address() {
    Init();
  }
  public ExtendedNetworkAddress_e163_4_address(Asn1NumericString number_, Asn1NumericString sub_address_) {
    number = number_;
    sub_address = sub_address_;
  }
  /// <summary>
  /// Leaves sub_address null, which makes Encode skip the [1] element.
  /// </summary>
  public ExtendedNetworkAddress_e163_4_address(Asn1NumericString number_) {
    number = number_;
  }
  public ExtendedNetworkAddress_e163_4_address
    (String number_, String sub_address_) {
    number = new Asn1NumericString (number_);
    sub_address = new Asn1NumericString (sub_address_);
  }
  public ExtendedNetworkAddress_e163_4_address
    (String number_) {
    number = new Asn1NumericString (number_);
  }
  public void Init() {
    number = null;
    sub_address = null;
  }
  public override bool Equals(Object obj) {
    if (this == obj)
        return true;
    if (!(obj is ExtendedNetworkAddress_e163_4_address))
      return false;
    ExtendedNetworkAddress_e163_4_address other = (ExtendedNetworkAddress_e163_4_address)obj;
    if (number == null) {
        if (other.number != null)
            return false;
    } else if (!number.Equals(other.number))
        return false;
    if (sub_address == null) {
        if (other.sub_address != null)
            return false;
    } else if (!sub_address.Equals(other.sub_address))
        return false;
    return true;
  }
  /// <summary>
  /// With only number set and hashing to 5, the result is 31 * 1 + 5 = 36. With both fields null it
  /// stays 1.
  /// </summary>
  public override int GetHashCode() {
    int result = 1;
    if (number != null)
        result = 31 * result + number.GetHashCode();
    if (sub_address != null)
        result = 31 * result + sub_address.GetHashCode();
    return result;
  }
  public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, 
                     int implicitLength) {
    int tlvlen = (explicitTagging) ? MatchTag (buffer, Asn1Tag.SEQUENCE) : 
        implicitLength;
    Init();
    Asn1BerDecodeContext context = 
      new Asn1BerDecodeContext (buffer, tlvlen);
    IntHolder lenHolder = new IntHolder();
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.UNIVERSAL, 0, lenHolder, true)) {
      int start = buffer.ByteCount;
      number = new Asn1NumericString();
      number.Decode (buffer, false, lenHolder.mValue);
      // Length limits are checked right after each string is read and before the byte count check.
      // A 16-digit number therefore throws a constraint violation even when its length header is
      // consistent.
      if (number.Length < 1 || number.Length > 15)
        throw new Asn1ConsVioException
          ("ExtendedNetworkAddress_e163_4_address.number", number.Length);
      // Compares the bytes consumed since start with the length in the tag header and throws on a
      // mismatch, except when that length is -9999.
      if ((buffer.ByteCount - start != lenHolder.mValue)
      && (lenHolder.mValue != -9999)) {
        throw new Asn1InvalidLengthException ();
      }
    }
    else {
      // number is mandatory. The sub_address block has no else branch because that field is
      // optional.
      throw new Asn1MissingRequiredException (buffer);
    }
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.UNIVERSAL, 1, lenHolder, true)) {
      int start = buffer.ByteCount;
      sub_address = new Asn1NumericString();
      sub_address.Decode (buffer, false, lenHolder.mValue);
      if (sub_address.Length < 1 || sub_address.Length > 40)
        throw new Asn1ConsVioException
          ("ExtendedNetworkAddress_e163_4_address.sub_address", sub_address.Length);
      if ((buffer.ByteCount - start != lenHolder.mValue)
      && (lenHolder.mValue != -9999)) {
        throw new Asn1InvalidLengthException ();
      }
    }
  }
  public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int encodedLength = 0;
    int totalLength;
    if (sub_address != null) {
      if (sub_address.Length < 1 || sub_address.Length > 40)
        throw new Asn1ConsVioException
          ("ExtendedNetworkAddress_e163_4_address.sub_address", sub_address.Length);
      totalLength = sub_address.Encode(buffer, false);
      totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.UNIVERSAL, 1, totalLength);
      encodedLength += totalLength;
    }
    // The number check comes after sub_address is written. number sits at the front of the
    // encoding, so it is written last.
    if (number.Length < 1 || number.Length > 15)
      throw new Asn1ConsVioException
        ("ExtendedNetworkAddress_e163_4_address.number", number.Length);
    totalLength = number.Encode(buffer, false);
    totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.UNIVERSAL, 0, totalLength);
    encodedLength += totalLength;
    // With explicit tagging, the SEQUENCE header is prepended around both elements, and its length
    // is the sum of their encodings.
    if (explicitTagging) {
      encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, 
        encodedLength);
    }
    return encodedLength;
  }
  public override void Print(TextWriter _out, string _varName, int _level) {
    Indent (_out, _level); _out.WriteLine( _varName + " {");
    if (number != null) {
      number.Print (_out, "number", _level + 1);
    }
    if (sub_address != null) {
      sub_address.Print (_out, "sub-address", _level + 1);
    }
    Indent (_out, _level); _out.WriteLine ("}");
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
