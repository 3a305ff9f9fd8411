/*
 * Models a SEQUENCE with two required leading values, a BOOLEAN and a HowCertAttribute ENUMERATED,
 * followed by three optional parts under context tags [0] to [2]: CertificateTrustTrees,
 * CertRevReq and AttributeConstraints. Decode clears all fields and requires the two
 * universal-tagged values in order, throwing Asn1MissingRequiredException if either is missing. It
 * then reads any optional parts present, with a length check on each. Encode writes the optional
 * parts from [2] down to [0] and then the two required values without a null check, so both must
 * be set before encoding. Print writes every non-null field one level deeper, between a header and
 * a closing line.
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
/// A default-constructed instance has every field null and cannot be encoded until
/// attributeMandated and howCertAttribute are set.
/// </summary>
public class AttributeTrustCondition : Asn1Type {

  /// <summary>
  /// attributeMandated and howCertAttribute are required and carry universal tags. The remaining
  /// three are optional and map to [0], [1] and [2] in declaration order.
  /// </summary>
  public    Asn1Boolean attributeMandated;
  public    HowCertAttribute howCertAttribute;
  public    CertificateTrustTrees attrCertificateTrustTrees;
  public    CertRevReq attrRevReq;
  public    AttributeConstraints attributeConstraints;

  /// <summary>
  /// Static constructor: runs once before first use and passes the shared _rtkey from
  /// _signaturepoliciesValues to the inherited SetKey2.
  /// </summary>
  static AttributeTrustCondition ()
  {
    SetKey2(_signaturepoliciesValues._rtkey);
  }
  /// <summary>
  /// All fields start null, including the two required ones.
  /// </summary>
  public AttributeTrustCondition () {
    Init();
  }

  /// <summary>
  /// Takes all five values as given. Encode dereferences the first two without a null check, and
  /// the last three may be null to omit them.
  /// </summary>
  public AttributeTrustCondition (Asn1Boolean attributeMandated_,
                                  HowCertAttribute howCertAttribute_,
                                  CertificateTrustTrees attrCertificateTrustTrees_,
                                  CertRevReq attrRevReq_,
                                  AttributeConstraints attributeConstraints_) {

    attributeMandated = attributeMandated_;
    howCertAttribute = howCertAttribute_;
    attrCertificateTrustTrees = attrCertificateTrustTrees_;
    attrRevReq = attrRevReq_;
    attributeConstraints = attributeConstraints_;
  }
  /// <summary>
  /// Sets only the required pair. The optional parts keep the C# default of null and are left out
  /// of the encoding.
  /// </summary>
  public AttributeTrustCondition(Asn1Boolean attributeMandated_,HowCertAttribute howCertAttribute_) {
		this.attributeMandated = attributeMandated_;
		this.howCertAttribute = howCertAttribute_;
	}
  /// <summary>
  /// Same as the five-value form, but wraps the plain bool in a new Asn1Boolean.
  /// </summary>
  public AttributeTrustCondition (bool attributeMandated_,
                                  HowCertAttribute howCertAttribute_,
                                  CertificateTrustTrees attrCertificateTrustTrees_,
                                  CertRevReq attrRevReq_,
                                  AttributeConstraints attributeConstraints_) {

    this.attributeMandated = new Asn1Boolean (attributeMandated_);
    this.howCertAttribute = howCertAttribute_;
    this.attrCertificateTrustTrees = attrCertificateTrustTrees_;
    this.attrRevReq = attrRevReq_;
    this.attributeConstraints = attributeConstraints_;
  }

  /// <summary>
  /// Two-value form taking a plain bool; the optional parts stay null.
  /// </summary>
  public AttributeTrustCondition(bool attributeMandated_, HowCertAttribute howCertAttribute_) {
		this.attributeMandated = new Asn1Boolean(attributeMandated_);
		this.howCertAttribute = howCertAttribute_;
	}

  /// <summary>
  /// Clears all five fields so that Decode starts from an empty state and optional parts missing
  /// from the input end up null.
  /// </summary>
  public void Init () {

    attributeMandated = null;
    howCertAttribute = null;
    attrCertificateTrustTrees = null;
    attrRevReq = null;
    attributeConstraints = null;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
    // Explicit tagging matches the SEQUENCE tag and takes its length; otherwise implicitLength
    // from the caller is the content length.
    int len = explicitTagging ? ((int)MatchTag (buffer, Asn1Tag.SEQUENCE)) : implicitLength;
    Init ();

    Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, len);
    IntHolder component_len = new IntHolder();

    // Universal class, primitive form, tag 1 is BOOLEAN. If it is not at the start of the content,
    // decoding stops with Asn1MissingRequiredException and the fields stay as Init left them.
    if (context.MatchElemTag ((short)0, (short)0, 1, component_len, false)) {

      attributeMandated = new Asn1Boolean ();
      attributeMandated.Decode (buffer, true, component_len.mValue);
    } else {
      throw (new Asn1MissingRequiredException (buffer));
    }
    // Tag 10 is ENUMERATED. Its integer is read and turned into a HowCertAttribute through
    // ValueOf, and absence throws just as for the BOOLEAN.
    if (context.MatchElemTag ((short)0, (short)0, 10 /* ENUMERATED */, component_len, false)) {

      int enumValue = buffer.DecodeEnumValue (Asn1Enumerated._TAG, true, component_len.mValue);
      howCertAttribute = HowCertAttribute.ValueOf (enumValue);
    }else{
        throw (new Asn1MissingRequiredException (buffer));
    }
    // Optional parts are tried only after both required values, in tag order [0], [1], [2], each
    // at most once.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 0, component_len, true)) {

      // before_Decode lets the bytes consumed by the nested decode be compared with the length
      // from the [0] header.
      int before_Decode = buffer.ByteCount;
      attrCertificateTrustTrees = new CertificateTrustTrees ();
      attrCertificateTrustTrees.Decode (buffer, true, component_len.mValue);
      // Throws Asn1InvalidLengthException on a mismatch, for example header length 20 with 18
      // bytes consumed, unless the reported length is -9999.
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [1], read only after [0] has been tried.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 1, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      attrRevReq = new CertRevReq ();
      attrRevReq.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
    // [2], the last part looked for.
    if (context.MatchElemTag ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, 2, component_len, true)) {

      int before_Decode = buffer.ByteCount;
      attributeConstraints = new AttributeConstraints ();
      attributeConstraints.Decode (buffer, true, component_len.mValue);
      if (((Asn1DecodeBuffer) buffer).ByteCount - before_Decode != component_len.mValue && component_len.mValue != -9999)
        throw new Asn1InvalidLengthException ();
    }
  }

  /// <summary>
  /// Returns the count of bytes this call wrote, including the SEQUENCE header under explicit
  /// tagging.
  /// </summary>
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int totalEncodedLen = 0, component_len;

    // Optional parts go first and in descending tag order because the buffer fills backward; in
    // the output they follow the required values in ascending order.
    if (attributeConstraints != null) {
      component_len = attributeConstraints.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, (short)2, component_len);
      totalEncodedLen += component_len;
    }

    if (attrRevReq != null) {
      component_len = attrRevReq.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, (short)1, component_len);
      totalEncodedLen += component_len;
    }

    if (attrCertificateTrustTrees != null) {
      component_len = attrCertificateTrustTrees.Encode (buffer, true);
      component_len += buffer.EncodeTagAndLength ((short)0x80 /* ASN1_CLASS_CONTEXT */, (short)32 /* ASN1_FORM_CONSTRUCTED */, (short)0, component_len);
      totalEncodedLen += component_len;
    }

    // The required values are written last, ENUMERATED and then BOOLEAN, so the BOOLEAN comes
    // first in the output. A null howCertAttribute or attributeMandated raises
    // NullReferenceException here.
    component_len = howCertAttribute.Encode (buffer, true);			
		totalEncodedLen += component_len;

		component_len = attributeMandated.Encode (buffer, true);			
		totalEncodedLen += component_len;

		// Example: a BOOLEAN and an ENUMERATED of 3 bytes each, with no optional parts, give 6
		// bytes of content, and explicit tagging adds a 2-byte SEQUENCE header for 8 in total.
		if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalEncodedLen);
    }

    return totalEncodedLen;
  }

    /// <summary>
    /// Unlike Encode, Print checks the required fields for null too, so it also works on a partly
    /// built instance.
    /// </summary>
    public override void Print(TextWriter _out, String _varName, int _level) {
        Indent(_out, _level);
        _out.WriteLine(_varName + ja.jd.A());
        if (attributeMandated != null) {
            attributeMandated.Print(_out, ja.jd.cd(), _level + 1);
        }
        if (howCertAttribute != null) {
            howCertAttribute.Print(_out, ja.jd.cE(), _level + 1);
        }
        if (attrCertificateTrustTrees != null) {
            attrCertificateTrustTrees.Print(_out, ja.jd.ce(), _level + 1);
        }
        if (attrRevReq != null) {
            attrRevReq.Print(_out, ja.jd.cF(), _level + 1);
        }
        if (attributeConstraints != null) {
            attributeConstraints.Print(_out, ja.jd.cf(), _level + 1);
        }
        Indent(_out, _level);
        _out.WriteLine(ja.jd.b());
    }
}
}
