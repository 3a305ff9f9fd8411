/*
 * Represents an extension attribute as an integer type in the range 0 to 256 under context tag [0]
 * and an open-type value under context tag [1], and converts it to and from BER. Decode reads [0]
 * implicitly and checks its range and byte count, then reads [1] and decodes its contents as an
 * open type. Encode writes the value first and the type second, because the buffer is filled from
 * the end. Decode requires both elements.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

public class ExtensionAttribute : Asn1Type {

  public Asn1Integer  extension_attribute_type;
  public Asn1OpenType extension_attribute_value;
  static ExtensionAttribute() {
    Asn1Type.SetKey2(_ExplicitValues._rtkey);
  }
  public ExtensionAttribute() {
    Init();
  }
  public ExtensionAttribute(Asn1Integer extension_attribute_type_, Asn1OpenType extension_attribute_value_) {
    extension_attribute_type = extension_attribute_type_;
    extension_attribute_value = extension_attribute_value_;
  }
  /// <summary>
  /// Wraps a plain long in an Asn1Integer. The 0 to 256 range is not checked here, only in Encode
  /// and Decode.
  /// </summary>
  public ExtensionAttribute(long extension_attribute_type_, Asn1OpenType extension_attribute_value_) {
    extension_attribute_type = new Asn1Integer(extension_attribute_type_);
    extension_attribute_value = extension_attribute_value_;
  }
  public void Init() {
    extension_attribute_type = null;
    extension_attribute_value = null;
  }
  public override bool Equals(Object obj) {
    if (this == obj)
        return true;
    if (!(obj is ExtensionAttribute))
      return false;
    ExtensionAttribute other = (ExtensionAttribute)obj;
    if (extension_attribute_type == null) {
        if (other.extension_attribute_type != null)
            return false;
    } else if (!extension_attribute_type.Equals(other.extension_attribute_type))
        return false;
    if (extension_attribute_value == null) {
        if (other.extension_attribute_value != null)
            return false;
    } else if (!extension_attribute_value.Equals(other.extension_attribute_value))
        return false;
    return true;
  }
  public override int GetHashCode() {
    int result = 1;
    if (extension_attribute_type != null)
        result = 31 * result + extension_attribute_type.GetHashCode();
    if (extension_attribute_value != null)
        result = 31 * result + extension_attribute_value.GetHashCode();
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
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.PRIMITIVE, 0, lenHolder, true)) {
      int start = buffer.ByteCount;
      extension_attribute_type = new Asn1Integer();
      extension_attribute_type.Decode (buffer, false, lenHolder.mValue);
      // Values outside 0 to 256 are rejected: 256 passes, while 257 or -1 throws
      // Asn1ConsVioException carrying the decoded value.
      if ((extension_attribute_type.mValue < 0)
       || (extension_attribute_type.mValue > 256))
        throw new Asn1ConsVioException
          ("ExtensionAttribute.extension_attribute_type", extension_attribute_type.mValue);
      // The [0] header length must equal the bytes the integer decode consumed, unless that length
      // is -9999.
      if ((buffer.ByteCount - start != lenHolder.mValue)
      && (lenHolder.mValue != -9999)) {
        throw new Asn1InvalidLengthException ();
      }
    }
    else {
      throw new Asn1MissingRequiredException (buffer);
    }
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 1, lenHolder, true)) {
      extension_attribute_value = new Asn1OpenType();
      // Unlike the [0] element, the value is decoded with explicit tagging and a length of 0, and
      // no byte count check follows.
      extension_attribute_value.Decode (buffer, true, 0);
    }
    else {
      throw new Asn1MissingRequiredException (buffer);
    }
  }
  public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int encodedLength = 0;
    int totalLength;
    totalLength = extension_attribute_value.Encode(buffer, true);
    // The [1] tag is constructed because it wraps the complete explicitly tagged encoding of the
    // open-type value.
    totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 1, totalLength);
    encodedLength += totalLength;
    // The range check comes after the value has been written, because the type is the first
    // element and is therefore written last.
    if ((extension_attribute_type.mValue < 0)
     || (extension_attribute_type.mValue > 256))
      throw new Asn1ConsVioException
        ("ExtensionAttribute.extension_attribute_type", extension_attribute_type.mValue);
    totalLength = extension_attribute_type.Encode(buffer, false);
    totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.PRIMITIVE, 0, totalLength);
    encodedLength += totalLength;
    // The SEQUENCE header length is the sum of both tagged elements.
    if (explicitTagging) {
      encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, 
        encodedLength);
    }
    return encodedLength;
  }
  public override void Print(TextWriter _out, string _varName, int _level) {
    Indent (_out, _level); _out.WriteLine( _varName + " {");
    if (extension_attribute_type != null) {
      extension_attribute_type.Print (_out, "extension-attribute-type", _level + 1);
    }
    if (extension_attribute_value != null) {
      extension_attribute_value.Print (_out, "extension-attribute-value", _level + 1);
    }
    Indent (_out, _level); _out.WriteLine ("}");
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
