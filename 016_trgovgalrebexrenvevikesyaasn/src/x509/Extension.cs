/*
 * Represents an extension as an object identifier, a BOOLEAN critical flag and an OCTET STRING
 * value, each under its universal tag, and converts it to and from BER. Decode requires the
 * identifier and the octet string and treats the BOOLEAN between them as optional. Encode writes
 * the fields in reverse order and writes the flag only when it does not equal false. The
 * constructors and Init set critical to false whenever no flag is given.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

public class Extension : Asn1Type {

  public Asn1ObjectIdentifier     extnID;
  public Asn1Boolean              critical;
  public Asn1OctetString          extnValue;
  static Extension() {
    Asn1Type.SetKey2(_ExplicitValues._rtkey);
  }
  public Extension() {
    Init();
  }
  public Extension(Asn1ObjectIdentifier extnID_, Asn1Boolean critical_, Asn1OctetString extnValue_) {
    extnID = extnID_;
    critical = critical_;
    extnValue = extnValue_;
  }
  public Extension(Asn1ObjectIdentifier extnID_, Asn1OctetString extnValue_) {
    extnID = extnID_;
    critical = new Asn1Boolean (false);
    extnValue = extnValue_;
  }
  public Extension(int[] extnID_, bool critical_, Byte[] extnValue_) {
    extnID = new Asn1ObjectIdentifier(extnID_);
    critical = new Asn1Boolean (critical_);
    extnValue = new Asn1OctetString(extnValue_);
  }
  public Extension(int[] extnID_, Byte[] extnValue_) {
    extnID = new Asn1ObjectIdentifier(extnID_);
    critical = new Asn1Boolean (false);
    extnValue = new Asn1OctetString(extnValue_);
  }
  public void Init() {
    extnID = null;
    // critical starts as false rather than null. Decode can then leave it untouched when the
    // encoding has no BOOLEAN, and Encode can call Equals on it.
    critical = new Asn1Boolean (false);
    extnValue = null;
  }
  public override bool Equals(Object obj) {
    if (this == obj)
        return true;
    if (!(obj is Extension))
      return false;
    Extension other = (Extension)obj;
    if (extnID == null) {
        if (other.extnID != null)
            return false;
    } else if (!extnID.Equals(other.extnID))
        return false;
    if (critical == null) {
        if (other.critical != null)
            return false;
    } else if (!critical.Equals(other.critical))
        return false;
    if (extnValue == null) {
        if (other.extnValue != null)
            return false;
    } else if (!extnValue.Equals(other.extnValue))
        return false;
    return true;
  }
  public override int GetHashCode() {
    int result = 1;
    if (extnID != null)
        result = 31 * result + extnID.GetHashCode();
    if (critical != null)
        result = 31 * result + critical.GetHashCode();
    if (extnValue != null)
        result = 31 * result + extnValue.GetHashCode();
    return result;
  }
  public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, 
                     int implicitLength) {
    int tlvlen = (explicitTagging) ? MatchTag (buffer, Asn1Tag.SEQUENCE) : 
        implicitLength;
    Init();
    Asn1BerDecodeContext context = 
      new Asn1BerDecodeContext (buffer, tlvlen);
    IntHolder length = new IntHolder();
    // Elements here use their universal tags 6, 1 and 4 (OBJECT IDENTIFIER, BOOLEAN, OCTET
    // STRING). Each is decoded with explicit tagging and the matched length.
    if (context.MatchElemTag ((short)Asn1Tag.UNIVERSAL, (short)Asn1Tag.PRIMITIVE, 6, length, false)) {
      extnID = new Asn1ObjectIdentifier();
      extnID.Decode (buffer, true, length.mValue);
    }
    else {
      throw new Asn1MissingRequiredException (buffer);
    }
    // Optional: when tag 1 is absent, critical keeps the false value set by Init.
    if (context.MatchElemTag ((short)Asn1Tag.UNIVERSAL, (short)Asn1Tag.PRIMITIVE, 1, length, false)) {
      critical = new Asn1Boolean();
      critical.Decode (buffer, true, length.mValue);
    }
    if (context.MatchElemTag ((short)Asn1Tag.UNIVERSAL, (short)Asn1Tag.PRIMITIVE, 4, length, false)) {
      extnValue = new Asn1OctetString();
      extnValue.Decode (buffer, true, length.mValue);
    }
    else {
      throw new Asn1MissingRequiredException (buffer);
    }
  }
  public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int encodedLength = 0;
    int totalLength;
    // extnValue is encoded first because it is last in the SEQUENCE and the buffer is filled from
    // the end.
    totalLength = extnValue.Encode(buffer, true);
    encodedLength += totalLength;
    // The BOOLEAN is written only when critical.Equals(false) returns false; otherwise it is left
    // out of the encoding.
    if (!critical.Equals(false)) {
      totalLength = critical.Encode(buffer, true);
      encodedLength += totalLength;
    }
    totalLength = extnID.Encode(buffer, true);
    encodedLength += totalLength;
    if (explicitTagging) {
      encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, 
        encodedLength);
    }
    return encodedLength;
  }
  public override void Print(TextWriter _out, string _varName, int _level) {
    Indent (_out, _level); _out.WriteLine( _varName + " {");
    if (extnID != null) {
      extnID.Print (_out, "extnID", _level + 1);
    }
    if (critical != null) {
      critical.Print (_out, "critical", _level + 1);
    }
    if (extnValue != null) {
      extnValue.Print (_out, "extnValue", _level + 1);
    }
    Indent (_out, _level); _out.WriteLine ("}");
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
