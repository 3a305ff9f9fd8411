/*
 * Holds up to five optional AlgorithmConstraints values and converts them to and from BER as a
 * SEQUENCE. Each value sits under its own context-specific constructed tag, [0] through [4].
 * Decode first clears every field through Init, then walks the content in tag order, filling only
 * the components present and checking that each consumed exactly its declared length. Encode
 * writes the components from [4] down to [0], leaves out null fields, and adds the outer SEQUENCE
 * header only when explicitTagging is set. Print walks the same fields in tag order for a nested
 * text dump.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
using tr.gov.galrebex.renvevik.esya.asn.signaturepolicies;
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
/// Every field is optional: null means the component is absent from the encoding, and Decode leaves
/// a field null when its tag is not found in the input.
/// </summary>
public class AlgorithmConstraintSet : Asn1Type {

  /// <summary>
  /// Context tags follow declaration order: signer [0], eeCert [1], caCert [2], aaCert [3], tsaCert
  /// [4]. Decode, Encode and Print all rely on this mapping, so reordering or inserting a field
  /// means changing the tag numbers in all three.
  /// </summary>
  public    AlgorithmConstraints signerAlgorithmConstraints;
  public    AlgorithmConstraints eeCertAlgorithmConstraints;
  public    AlgorithmConstraints caCertAlgorithmConstraints;
  public    AlgorithmConstraints aaCertAlgorithmConstraints;
  public    AlgorithmConstraints tsaCertAlgorithmConstraints;

  /// <summary>
  /// Static constructor: runs once, before the first instance is created or a static member is
  /// used, and passes the shared _rtkey from _signaturepoliciesValues to the inherited SetKey2.
  /// </summary>
  static AlgorithmConstraintSet ()
  {
    SetKey2(_signaturepoliciesValues._rtkey);
  }
  /// <summary>
  /// Starts with all five components absent, the same state Decode starts from.
  /// </summary>
  public AlgorithmConstraintSet () {
    Init();
  }

  /// <summary>
  /// Stores the given references as they are; any argument may be null to leave that component out
  /// of the encoding.
  /// </summary>
  public AlgorithmConstraintSet (AlgorithmConstraints signerAlgorithmConstraints_,
                                 AlgorithmConstraints eeCertAlgorithmConstraints_,
                                 AlgorithmConstraints caCertAlgorithmConstraints_,
                                 AlgorithmConstraints aaCertAlgorithmConstraints_,
                                 AlgorithmConstraints tsaCertAlgorithmConstraints_) {

    signerAlgorithmConstraints = signerAlgorithmConstraints_;
    eeCertAlgorithmConstraints = eeCertAlgorithmConstraints_;
    caCertAlgorithmConstraints = caCertAlgorithmConstraints_;
    aaCertAlgorithmConstraints = aaCertAlgorithmConstraints_;
    tsaCertAlgorithmConstraints = tsaCertAlgorithmConstraints_;
  }

  /// <summary>
  /// Resets every component to absent. Decode calls this first, so a reused instance keeps nothing
  /// from an earlier decode.
  /// </summary>
  public void Init () {

    signerAlgorithmConstraints = null;
    eeCertAlgorithmConstraints = null;
    caCertAlgorithmConstraints = null;
    aaCertAlgorithmConstraints = null;
    tsaCertAlgorithmConstraints = null;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
    // With explicitTagging the outer SEQUENCE tag is matched and its length is read from the
    // buffer; otherwise the length supplied by the caller is used as is.
    int len = explicitTagging ? ((int)MatchTag (buffer, Asn1Tag.SEQUENCE)) : implicitLength;
    Init ();

    // The context limits the component scan to len bytes of content. component_len is a single
    // holder reused by every tag match below to receive that component's length.
    Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, len);
    IntHolder component_len = new IntHolder();

    // Components are tried in ascending tag order, each at most once. A component whose tag is not
    // next in the content is not read at its turn, and its field stays null.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 0, component_len, true)) {

      // before_Decode records the byte count, so the bytes actually consumed by the nested decode
      // can be compared with the length from the tag header.
      int before_Decode = buffer.ByteCount;
      signerAlgorithmConstraints = new AlgorithmConstraints ();
      signerAlgorithmConstraints.Decode (buffer, true, component_len.mValue);
      // Throws Asn1InvalidLengthException when the nested value used more or fewer bytes than its
      // header declared, for example a header length of 12 with 10 bytes consumed. The check is
      // skipped when the reported length is -9999.
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [1] follows the same pattern and is only looked for after [0] has been tried.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 1, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      eeCertAlgorithmConstraints = new AlgorithmConstraints ();
      eeCertAlgorithmConstraints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [2], tried after [0] and [1].
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 2, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      caCertAlgorithmConstraints = new AlgorithmConstraints ();
      caCertAlgorithmConstraints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [3], tried after [0] to [2].
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 3, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      aaCertAlgorithmConstraints = new AlgorithmConstraints ();
      aaCertAlgorithmConstraints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [4] is the last tag tried; anything after it is not read by this method.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 4, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      tsaCertAlgorithmConstraints = new AlgorithmConstraints ();
      tsaCertAlgorithmConstraints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
  }

  /// <summary>
  /// Returns the number of bytes this call added to the buffer, including the SEQUENCE header when
  /// one is written.
  /// </summary>
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalEncodedLen = 0, component_len;

    // Each tag and length is written after its content, which places the header in front of that
    // content. The buffer therefore fills from the end backward, so writing [4] first and [0] last
    // makes the finished bytes read [0] to [4].
    if (tsaCertAlgorithmConstraints != null) {
      component_len = tsaCertAlgorithmConstraints.Encode (buffer, true);
      // For a 10-byte nested value, the [4] header adds one tag byte and one short-form length
      // byte, so component_len becomes 12.
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)4, component_len);
      totalEncodedLen += component_len;
    }

    if (aaCertAlgorithmConstraints != null) {
      component_len = aaCertAlgorithmConstraints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)3, component_len);
      totalEncodedLen += component_len;
    }

    if (caCertAlgorithmConstraints != null) {
      component_len = caCertAlgorithmConstraints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)2, component_len);
      totalEncodedLen += component_len;
    }

    if (eeCertAlgorithmConstraints != null) {
      component_len = eeCertAlgorithmConstraints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)1, component_len);
      totalEncodedLen += component_len;
    }

    if (signerAlgorithmConstraints != null) {
      component_len = signerAlgorithmConstraints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32, (short)0, component_len);
      totalEncodedLen += component_len;
    }

    // The content total becomes the SEQUENCE length. With every field null the content is empty,
    // so the result is a 2-byte SEQUENCE of length 0, or 0 bytes without explicit tagging.
    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
    }

    return totalEncodedLen;
  }

    /// <summary>
    /// Writes a header line for _varName at _level, then each non-null component at _level + 1 in
    /// tag order, then a closing line back at _level. The text comes from the strings returned by
    /// ja.jd.
    /// </summary>
    public override void Print(TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());
        if (signerAlgorithmConstraints != null) {
            signerAlgorithmConstraints.Print(_out, ja.jd.cA(), _level + 1);
        }
        if (eeCertAlgorithmConstraints != null) {
            eeCertAlgorithmConstraints.Print(_out, ja.jd.ca(), _level + 1);
        }
        if (caCertAlgorithmConstraints != null) {
            caCertAlgorithmConstraints.Print(_out, ja.jd.cB(), _level + 1);
        }
        if (aaCertAlgorithmConstraints != null) {
            aaCertAlgorithmConstraints.Print(_out, ja.jd.cb(), _level + 1);
        }
        if (tsaCertAlgorithmConstraints != null) {
            tsaCertAlgorithmConstraints.Print(_out, ja.jd.cC(), _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }
}
}
