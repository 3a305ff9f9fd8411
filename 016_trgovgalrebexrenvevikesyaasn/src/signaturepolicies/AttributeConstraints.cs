/*
 * Pairs two optional parts, an AttributeTypeConstraints under context tag [0] and an
 * AttributeValueConstraints under [1], and maps them to and from a BER SEQUENCE. Decode clears
 * both fields, then reads whichever tagged parts are present, in that order, checking that each
 * consumed exactly its declared length. Encode writes [1] before [0] into the backward-filled
 * buffer, so the output reads [0] then [1], and adds the SEQUENCE header only under explicit
 * tagging. Print dumps whichever parts are set one level deeper.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
using tr.gov.galrebex.renvevik.esya.asn.signaturepolicies;
using tr.gov.galrebex.renvevik.esya.asn.signaturepolicies;
using Asn1Boolean = Com.Objsys.Asn1.Runtime.Asn1Boolean;
using Asn1Integer = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1BitString = Com.Objsys.Asn1.Runtime.Asn1BitString;
using Asn1OctetString = Com.Objsys.Asn1.Runtime.Asn1OctetString;
using Asn1ObjectIdentifier = Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier;
using Asn1Enumerated = Com.Objsys.Asn1.Runtime.Asn1Enumerated;
using Asn1Real = Com.Objsys.Asn1.Runtime.Asn1Real;
using Asn1ObjectDescriptor = Com.Objsys.Asn1.Runtime.Asn1ObjectDescriptor;
using Asn1UTF8String = Com.Objsys.Asn1.Runtime.Asn1UTF8String;
using Asn1NumericString = Com.Objsys.Asn1.Runtime.Asn1NumericString;
using Asn1PrintableString = Com.Objsys.Asn1.Runtime.Asn1PrintableString;
using Asn1TeletexString = Com.Objsys.Asn1.Runtime.Asn1TeletexString;
using Asn1VideotexString = Com.Objsys.Asn1.Runtime.Asn1VideotexString;
using Asn1IA5String = Com.Objsys.Asn1.Runtime.Asn1IA5String;
using Asn1GraphicString = Com.Objsys.Asn1.Runtime.Asn1GraphicString;
using Asn1VisibleString = Com.Objsys.Asn1.Runtime.Asn1VisibleString;
using Asn1GeneralString = Com.Objsys.Asn1.Runtime.Asn1GeneralString;
using Asn1UniversalString = Com.Objsys.Asn1.Runtime.Asn1UniversalString;
using Asn1BMPString = Com.Objsys.Asn1.Runtime.Asn1BMPString;
using Asn1GeneralizedTime = Com.Objsys.Asn1.Runtime.Asn1GeneralizedTime;
using Asn1UTCTime = Com.Objsys.Asn1.Runtime.Asn1UTCTime;
using Asn1Any = Com.Objsys.Asn1.Runtime.Asn1Any;
using Asn1 = Com.Objsys.Asn1.Runtime.Asn1;
using Asn1Tag = Com.Objsys.Asn1.Runtime.Asn1Tag;
using IntHolder = Com.Objsys.Asn1.Runtime.IntHolder;
using StrHolder = Com.Objsys.Asn1.Runtime.StrHolder;
using Asn1Value = Com.Objsys.Asn1.Runtime.Asn1Value;
using Asn1NullValue = Com.Objsys.Asn1.Runtime.Asn1NullValue;
using Asn1ObjectIdentifierValue = Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifierValue;
using Asn1BitStringValue = Com.Objsys.Asn1.Runtime.Asn1BitStringValue;
using Asn1IntegerValue = Com.Objsys.Asn1.Runtime.Asn1IntegerValue;
using Asn1BooleanValue = Com.Objsys.Asn1.Runtime.Asn1BooleanValue;
using Asn1OctetStringValue = Com.Objsys.Asn1.Runtime.Asn1OctetStringValue;
using Asn1RealValue = Com.Objsys.Asn1.Runtime.Asn1RealValue;
using Asn1StringValue = Com.Objsys.Asn1.Runtime.Asn1StringValue;
using Asn1CharacterStringValue = Com.Objsys.Asn1.Runtime.Asn1CharacterStringValue;
using Asn1TimeValue = Com.Objsys.Asn1.Runtime.Asn1TimeValue;
using Asn1Context = Com.Objsys.Asn1.Runtime.Asn1Context;

/// <summary>
/// Either field may be null, meaning that part is absent; an instance with both null encodes as an
/// empty SEQUENCE.
/// </summary>
public class AttributeConstraints : Asn1Type {

  /// <summary>
  /// attributeTypeConstarints goes with tag [0] and attributeValueConstarints with tag [1] in
  /// Decode, Encode and Print alike.
  /// </summary>
  public    AttributeTypeConstraints attributeTypeConstarints;
  public    AttributeValueConstraints attributeValueConstarints;

  /// <summary>
  /// Static constructor: runs once before the type is first used, passing the shared _rtkey from
  /// _signaturepoliciesValues to the inherited SetKey2.
  /// </summary>
  static AttributeConstraints ()
  {
    SetKey2(_signaturepoliciesValues._rtkey);
  }
  /// <summary>
  /// Leaves both parts absent.
  /// </summary>
  public AttributeConstraints () {
    Init();
  }

  /// <summary>
  /// Keeps the given references; pass null for a part that should not be encoded.
  /// </summary>
  public AttributeConstraints (AttributeTypeConstraints attributeTypeConstarints_,
                               AttributeValueConstraints attributeValueConstarints_) {

    attributeTypeConstarints = attributeTypeConstarints_;
    attributeValueConstarints = attributeValueConstarints_;
  }

  /// <summary>
  /// Clears both parts. Decode relies on this so that a part missing from the input ends up null
  /// rather than keeping an earlier value.
  /// </summary>
  public void Init () {

    attributeTypeConstarints = null;
    attributeValueConstarints = null;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
    // Explicit tagging reads the SEQUENCE tag and its length from the buffer; otherwise the
    // caller's implicitLength is taken as the content length.
    int len = explicitTagging ? ((int)MatchTag (buffer, Asn1Tag.SEQUENCE)) : implicitLength;
    Init ();

    // The context limits matching to len bytes; component_len is shared by both tag checks to
    // receive each part's length.
    Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, len);
    IntHolder component_len = new IntHolder();

    // [0] is looked for first. If the content starts with [1] instead, this test fails and the
    // type part stays null.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 0, component_len, true)) {

      // The byte count before the nested decode is kept so the bytes it consumed can be checked
      // against the header length.
      int before_Decode = buffer.ByteCount;
      attributeTypeConstarints = new AttributeTypeConstraints ();
      attributeTypeConstarints.Decode (buffer, true, component_len.mValue);
      // A mismatch, such as a header length of 8 with 6 bytes consumed, throws
      // Asn1InvalidLengthException, unless the reported length is -9999.
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [1] is only looked for after [0], so when both parts are present the value part must follow
    // the type part.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 1, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      attributeValueConstarints = new AttributeValueConstraints ();
      attributeValueConstarints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
  }

  /// <summary>
  /// Returns the number of bytes written by this call.
  /// </summary>
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalEncodedLen = 0, component_len;

    // Written before the type part because the buffer fills backward: each header is written after
    // its content and lands in front of it.
    if (attributeValueConstarints != null) {
      component_len = attributeValueConstarints.Encode (buffer, true);
      // For a 3-byte value part, the [1] header adds a tag byte and a short-form length byte,
      // making component_len 5.
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)1, component_len);
      totalEncodedLen += component_len;
    }

    if (attributeTypeConstarints != null) {
      component_len = attributeTypeConstarints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)0, component_len);
      totalEncodedLen += component_len;
    }

    // The SEQUENCE header wraps the summed lengths of both parts and is left off when the caller
    // applies its own tag.
    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
    }

    return totalEncodedLen;
  }

    /// <summary>
    /// Prints a header for _varName, each non-null part at _level + 1, then a closing line at
    /// _level, using strings returned by ja.jd.
    /// </summary>
    public override void Print(TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());
        if (attributeTypeConstarints != null) {
            attributeTypeConstarints.Print(_out, ja.jd.cc(), _level + 1);
        }
        if (attributeValueConstarints != null) {
            attributeValueConstarints.Print(_out, ja.jd.cD(), _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }
}
}
