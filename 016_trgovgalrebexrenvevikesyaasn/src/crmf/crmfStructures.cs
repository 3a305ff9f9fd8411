/*
 * Defines BER codecs for several certificate-request structures: a signing-key proof and its
 * signed input, the input's authentication CHOICE, a MAC value, an optional validity window, and
 * publication info with its action integer and list of publication entries. Each SEQUENCE type
 * decodes by first clearing its fields with Init and then matching child tags in declaration order
 * inside an Asn1BerDecodeContext bounded by the SEQUENCE length, throwing when a required child is
 * absent. Encoding runs the other way: children are written last to first and the enclosing tag
 * and length after them, so each Encode returns the total byte count it wrote. The types nest and
 * call each other's Decode, Encode and Print; for example, POPOSigningKey holds a
 * POPOSigningKeyInput, whose authInfo CHOICE may hold a PKMACValue.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// SEQUENCE of two required members, authInfo then publicKey; both must be non-null before Encode,
/// which dereferences them without a check.
/// </summary>
public class POPOSigningKeyInput : Asn1Type {

public POPOSigningKeyInput() {
  Init();
}

    /// <summary>
    /// Each class in this namespace passes the same value to Asn1Type.SetKey2 from its static
    /// constructor, so it runs once before the type is first used.
    /// </summary>
    static POPOSigningKeyInput() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/// <summary>
/// Holds either a PKMACValue or a GeneralName; the CHOICE itself records which one.
/// </summary>
public POPOSigningKeyInput_authInfo authInfo;
public tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo publicKey;

    public POPOSigningKeyInput(
        POPOSigningKeyInput_authInfo authInfo_,
        tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo publicKey_)
    {
        authInfo = authInfo_;
        publicKey = publicKey_;
    }
    /// <summary>
    /// Called at the start of Decode so that a reused instance keeps no values from an earlier
    /// decode.
    /// </summary>
    public void Init() {
        authInfo = null;
        publicKey = null;
    }

// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  // With explicit tagging the outer SEQUENCE tag is read here and its content length returned;
  // otherwise the caller has already consumed the tag and passes the content length in.
  int totalLength =  ( explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength );
  Init ();
  // The context limits the child matching below to totalLength bytes, so children beyond this
  // SEQUENCE are never read as members.
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);IntHolder lenHolder = new IntHolder();
// An empty SEQUENCE fails here, because authInfo is required.
if (!context.Expired()) {

    // PeekTag leaves the tag in the buffer, because the CHOICE decoder reads the tag again itself
    // to pick its alternative.
    Asn1Tag elemTag = buffer.PeekTag ();
    // Accepts only the two tags the CHOICE understands: universal constructed 16 (SEQUENCE, the
    // publicKeyMAC alternative) or context-specific constructed [0] (the sender alternative).
    if (elemTag.Equals ((short)0, (short)32, 16) || elemTag.Equals ((short)128, (short)32, 0)) {
        authInfo = new POPOSigningKeyInput_authInfo ();
        // lenHolder has not been filled at this point; the CHOICE decoder reads its own tag and
        // length and does not use the length argument.
        authInfo.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}    else
        throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

// publicKey must follow as a universal SEQUENCE; a missing or differently tagged element raises
// Asn1MissingRequiredException.
if (context.MatchElemTag ((short)0, (short)32, 16, lenHolder, false)) {

    publicKey = new tr.gov.galrebex.renvevik.esya.asn.x509.SubjectPublicKeyInfo ();
    publicKey.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
       int sublen;

// publicKey is written before authInfo because the encode buffer is filled from its end toward its
// start; the bytes therefore come out as authInfo then publicKey, matching the decode order.
sublen =  publicKey.Encode(buffer, true);
totalLength += sublen;


sublen =  authInfo.Encode(buffer, true);
totalLength += sublen;

  // The SEQUENCE header is added after the content, because its length field needs the content
  // total. When the caller wraps this value in an implicit tag it passes false and writes its own
  // header.
  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}

//print

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    // Prints the value as a brace-delimited block, with each present member one indent level
    // deeper; null members are skipped.
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

  if (authInfo != null) {
            authInfo.Print(_out, "authInfo", _level + 1);
  }

  if (publicKey != null) {
            publicKey.Print(_out, "publicKey", _level + 1);
  }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// CHOICE between publicKeyMAC (id 1, a PKMACValue as a plain SEQUENCE) and sender (id 2, a
/// GeneralName wrapped in a context-specific [0] constructed tag).
/// </summary>
public class POPOSigningKeyInput_authInfo : Asn1Choice {
  /// <summary>
  /// These ids are what choiceID holds after SetElement; Decode passes the same numbers as literals
  /// 1 and 2.
  /// </summary>
  public const byte _PUBLICKEYMAC = 1;
  public const byte _SENDER = 2;

  public POPOSigningKeyInput_authInfo() {
  }

    static POPOSigningKeyInput_authInfo() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

  /// <summary>
  /// Lets a caller set any alternative at once; choiceId_ should be one of the two constants, since
  /// Encode throws on any other id.
  /// </summary>
  public POPOSigningKeyInput_authInfo(byte choiceId_, Asn1Type element_)
  {
      SetElement((int)(choiceId_), element_);
  }

  /**
   * Get the value of this CHOICE as a string name.
   * @return the string name of this CHOICE.
   **/
  public override string ElemName {
    get {
      // Returns the alternative's name for Print; an unset or unknown choiceID yields an empty
      // name.
      switch (choiceID) {
        case _PUBLICKEYMAC:
          return "publicKeyMAC";
        case _SENDER:
          return "sender";
        default:
          return "";
      }
    }
  }

  public void Set_publicKeyMAC (PKMACValue value) {
    SetElement (_PUBLICKEYMAC, value);
  }

  public void Set_sender (tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName value) {
    SetElement (_SENDER, value);
  }

// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging,int implicitLength) {
  Asn1Tag tag = new Asn1Tag ();

  // The mark lets the decoder rewind if the alternative must re-read the tag it has just examined.
  buffer.Mark ();

  int length = buffer.DecodeTagAndLength (tag);
  // A universal SEQUENCE tag selects publicKeyMAC.
  if (tag.Equals ((short)0, (short)32, 16)) {
    // Rewinds to the mark so that PKMACValue, decoded with explicit tagging, matches the SEQUENCE
    // tag itself.
    buffer.Reset ();

    PKMACValue value_ = new PKMACValue();
    value_.Decode((Asn1BerDecodeBuffer)buffer, true, length);
    SetElement ((byte)1, value_);
    return;
  }
  // A context-specific constructed [0] tag selects sender; this tag is not rewound, since it
  // belongs to the CHOICE and not to GeneralName.
  if (tag.Equals ((short)128, (short)32, 0)) {

    tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName value_ = new tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName();
    // GeneralName is decoded from the content of the [0] wrapper, so explicitTagging is false and
    // length is the wrapper's content length.
    value_.Decode((Asn1BerDecodeBuffer)buffer, false, length);
    SetElement ((byte)2, value_);
    return;
  }
  // Any other tag is not an alternative of this CHOICE.
  throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException (buffer, tag);
}

// encode

public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
  int sublen;
  switch (choiceID)
  {
    case  POPOSigningKeyInput_authInfo._PUBLICKEYMAC :
      
      // PKMACValue writes its own SEQUENCE tag and length, so no wrapper is added for this
      // alternative.
      sublen = ((PKMACValue)GetElement()).Encode(buffer, true);
      totalLength += sublen;

      break;
    case  POPOSigningKeyInput_authInfo._SENDER :
      

      // GeneralName writes only its own encoding here; the [0] wrapper is added on the next line.
      sublen = ((Asn1Type)((tr.gov.galrebex.renvevik.esya.asn.x509.GeneralName)GetElement())).Encode(buffer, false);
      // The wrapper header is written after the content because the buffer fills backward, and its
      // length is the content size just returned. For example, 20 content bytes get a [0]
      // constructed tag with length 20, and sublen grows by the header size.
      sublen += buffer.EncodeTagAndLength ((short)128, (short)32, 0, sublen);
      totalLength += sublen;

      break;
    default:
      // Reached when no alternative has been set, so an empty CHOICE cannot be encoded.
      throw new Com.Objsys.Asn1.Runtime.Asn1InvalidChoiceOptionException();
  }
  return totalLength;
}

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
    {
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

    // The chosen element is printed under the name from ElemName; an unset CHOICE prints only the
    // braces.
    if (element != null) {
      element.Print(_out, ElemName, _level+1);
    }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// SEQUENCE whose two members are both optional, each carried under its own context-specific
/// constructed tag: [0] for notBefore and [1] for notAfter. An empty SEQUENCE decodes to both
/// fields null.
/// </summary>
public class OptionalValidity : Asn1Type {

public OptionalValidity() {
  Init();
}

    static OptionalValidity() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/// <summary>
/// Null when the [0] element is absent; Encode and Print then skip it.
/// </summary>
public tr.gov.galrebex.renvevik.esya.asn.x509.Time notBefore;
public tr.gov.galrebex.renvevik.esya.asn.x509.Time notAfter;

    public OptionalValidity(
        tr.gov.galrebex.renvevik.esya.asn.x509.Time notBefore_,
        tr.gov.galrebex.renvevik.esya.asn.x509.Time notAfter_)
    {
        notBefore = notBefore_;
        notAfter = notAfter_;
    }
    public void Init() {
        notBefore = null;
        notAfter = null;
    }

// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  // Same header handling as the other SEQUENCE decoders: read the SEQUENCE tag here only when
  // explicit tagging is requested.
  int totalLength =  ( explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength );
  Init ();
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);IntHolder lenHolder = new IntHolder();
// A missing [0] is not an error; decoding goes straight on to the [1] check.
if (context.MatchElemTag ((short)128, (short)32, 0, lenHolder, true)) {

    // ByteCount before and after the inner decode gives the bytes actually consumed for this
    // element.
    int implTaglenContent2 = buffer.ByteCount;

    notBefore = new tr.gov.galrebex.renvevik.esya.asn.x509.Time ();
    notBefore.Decode((Asn1BerDecodeBuffer)buffer, false, lenHolder.mValue);

// The consumed byte count must equal the length stated in the [0] header, except when that stated
// length is -9999. For example, a header of 14 with 12 bytes consumed throws
// Asn1InvalidLengthException.
if (buffer.ByteCount - implTaglenContent2 != lenHolder.mValue && lenHolder.mValue != -9999)
  throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException ();
}

// notAfter is matched only after notBefore, so a [1] that comes before [0] ends up unread.
if (context.MatchElemTag ((short)128, (short)32, 1, lenHolder, true)) {

    int implTaglenContent2 = buffer.ByteCount;

    notAfter = new tr.gov.galrebex.renvevik.esya.asn.x509.Time ();
    notAfter.Decode((Asn1BerDecodeBuffer)buffer, false, lenHolder.mValue);

if (buffer.ByteCount - implTaglenContent2 != lenHolder.mValue && lenHolder.mValue != -9999)
  throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException ();
}

}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
       int sublen;

// notAfter is written first because the buffer fills backward; it then appears after notBefore in
// the output. Each member gets its [n] header after its content.
if (notAfter != null) {

    sublen = notAfter.Encode(buffer, false);
    sublen += buffer.EncodeTagAndLength ((short)128, (short)32, 1, sublen);
    totalLength += sublen;
}

if (notBefore != null) {

    sublen = notBefore.Encode(buffer, false);
    sublen += buffer.EncodeTagAndLength ((short)128, (short)32, 0, sublen);
    totalLength += sublen;
}

  // With both members null, the content total is zero, and explicit tagging writes an empty
  // SEQUENCE.
  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}

//print

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

  if (notBefore != null) {
            notBefore.Print(_out, "notBefore", _level + 1);
  }

  if (notAfter != null) {
            notAfter.Print(_out, "notAfter", _level + 1);
  }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// SEQUENCE of an optional [0] POPOSigningKeyInput, a required AlgorithmIdentifier and a required
/// BIT STRING signature, in that order.
/// </summary>
public class POPOSigningKey : Asn1Type {

public POPOSigningKey() {
  Init();
}

    static POPOSigningKey() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/// <summary>
/// Null when absent; in that case the [0] element is neither decoded nor encoded.
/// </summary>
public POPOSigningKeyInput poposkInput;
public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier algorithmIdentifier;
public Com.Objsys.Asn1.Runtime.Asn1BitString signature;

    public POPOSigningKey(
        POPOSigningKeyInput poposkInput_,
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier algorithmIdentifier_,
        Com.Objsys.Asn1.Runtime.Asn1BitString signature_)
    {
        poposkInput = poposkInput_;
        algorithmIdentifier = algorithmIdentifier_;
        signature = signature_;
    }
    /// <summary>
    /// Leaves poposkInput null, so the encoded value holds only the algorithm and signature.
    /// </summary>
    public POPOSigningKey(
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier algorithmIdentifier_,
        Com.Objsys.Asn1.Runtime.Asn1BitString signature_)
    {
        algorithmIdentifier = algorithmIdentifier_;
        signature = signature_;
    }
    public void Init() {
        poposkInput = null;
        algorithmIdentifier = null;
        signature = null;
    }

// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  int totalLength =  ( explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength );
  Init ();
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);IntHolder lenHolder = new IntHolder();
// The [0] wrapper carries the POPOSigningKeyInput content without its own SEQUENCE header, which
// is why the inner decode below runs with explicitTagging false.
if (context.MatchElemTag ((short)128, (short)32, 0, lenHolder, true)) {

    int implTaglenContent2 = buffer.ByteCount;

    poposkInput = new POPOSigningKeyInput ();
    poposkInput.Decode((Asn1BerDecodeBuffer)buffer, false, lenHolder.mValue);

// Same consumed-length check as in OptionalValidity, with the same -9999 exception.
if (buffer.ByteCount - implTaglenContent2 != lenHolder.mValue && lenHolder.mValue != -9999)
  throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException ();
}

// The algorithm identifier is required and must be a universal SEQUENCE.
if (context.MatchElemTag ((short)0, (short)32, 16, lenHolder, false)) {

    algorithmIdentifier = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier ();
    algorithmIdentifier.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

// Matches a universal primitive BIT STRING (tag 3); a constructed BIT STRING does not match this
// check.
if (context.MatchElemTag ((short)0, (short)0, 3, lenHolder, false)) {

    signature = new Com.Objsys.Asn1.Runtime.Asn1BitString ();
    signature.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
       int sublen;

// Written in reverse of decode order, signature first and the optional input last, so the bytes
// read input, algorithm, signature.
sublen =  signature.Encode(buffer, true);
totalLength += sublen;


sublen =  algorithmIdentifier.Encode(buffer, true);
totalLength += sublen;


// An absent input adds nothing, not even an empty [0] element.
if (poposkInput != null) {

    // Encoded without its SEQUENCE header; the [0] constructed header written next replaces it,
    // mirroring the decode with explicitTagging false.
    sublen = poposkInput.Encode(buffer, false);
    sublen += buffer.EncodeTagAndLength ((short)128, (short)32, 0, sublen);
    totalLength += sublen;
}

  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}

//print

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

  if (poposkInput != null) {
            poposkInput.Print(_out, "poposkInput", _level + 1);
  }

  if (algorithmIdentifier != null) {
            algorithmIdentifier.Print(_out, "algorithmIdentifier", _level + 1);
  }

  if (signature != null) {
            signature.Print(_out, "signature", _level + 1);
  }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/**
 * Represents a value of type 'PKMACValue'
 * defined in ASN.1 module 'CRMF'
 * <p>
 * Definition:
 * <pre>
 * PKMACValue ::= SEQUENCE {
 *     algId        AlgorithmIdentifier  ,
 *     value        Asn1BitString  }
 *</pre>
 *
 * @see        Asn1Type
 **/
public class PKMACValue : Asn1Type {

/** Constructor. Sets content variables to null.
 **/

public PKMACValue() {
  Init();
}

    static PKMACValue() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/**
 * Field algId.
 */
public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier algId;

/**
 * Field value.
 */
public Com.Objsys.Asn1.Runtime.Asn1BitString value_;

    public PKMACValue(
        tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier algId_,
        Com.Objsys.Asn1.Runtime.Asn1BitString value__)
    {
        algId = algId_;
        value_ = value__;
    }
    public void Init() {
        algId = null;
        value_ = null;
    }

// decode

/*
 * Decode a value of type 'PKMACValue' from the specified input stream
 * using the specified encoding rules.
 */
public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  // Both members are required; a missing algId or value_ raises Asn1MissingRequiredException, and
  // Init has already cleared the fields.
  int totalLength =  ( explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength );
  Init ();
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);IntHolder lenHolder = new IntHolder();
// The algorithm identifier must come first as a universal SEQUENCE.
if (context.MatchElemTag ((short)0, (short)32, 16, lenHolder, false)) {

    algId = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier ();
    algId.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

// The MAC must follow as a universal primitive BIT STRING.
if (context.MatchElemTag ((short)0, (short)0, 3, lenHolder, false)) {

    value_ = new Com.Objsys.Asn1.Runtime.Asn1BitString ();
    value_.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
       int sublen;

// value_ is written before algId because the buffer fills backward; both must be non-null, as
// neither is checked here.
sublen =  value_.Encode(buffer, true);
totalLength += sublen;


sublen =  algId.Encode(buffer, true);
totalLength += sublen;


  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}

//print

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

  if (algId != null) {
            algId.Print(_out, "algId", _level + 1);
  }

  if (value_ != null) {
            // The printed label keeps the field's trailing underscore.
            value_.Print(_out, "value_", _level + 1);
  }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using System.Collections;
using Asn1Util                             = Com.Objsys.Asn1.Runtime.Asn1Util;
using Asn1ConsVioException                 = Com.Objsys.Asn1.Runtime.Asn1ConsVioException;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// SEQUENCE OF SinglePubInfo that must hold at least one element; the size rule is checked after
/// decoding and again before encoding.
/// </summary>
public class PKIPublicationInfo_pubInfos : Asn1Type {

/// <summary>
/// Null after the parameterless constructor; getLength and Encode both dereference it, so it must
/// be set before either is called.
/// </summary>
public SinglePubInfo[] elements;

    static PKIPublicationInfo_pubInfos() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/*
 * Constructor.  Sets elements to null.
 */
public PKIPublicationInfo_pubInfos()
{
    elements = null;
}

/**
 * Constructor.  Create array of the specified size.
 */
public PKIPublicationInfo_pubInfos(int numRecords)
{
    elements = new SinglePubInfo[numRecords];
}

  public PKIPublicationInfo_pubInfos(
    SinglePubInfo[] elements_)
  {
    elements = elements_;
  }

/// <summary>
/// Reports the array size, which may include null slots when the size-only constructor was used.
/// </summary>
public int getLength() {
  return elements.Length;
}
// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  // No Init call is needed here, because elements is replaced entirely at the end of decoding.
  int totalLength = explicitTagging  ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
  ArrayList array_ = new ArrayList();
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);
  SinglePubInfo element;
  int elemIndex = 0;
  // Reads SinglePubInfo elements until the context's byte budget is used up, so the element count
  // comes from the byte length and not from a stored count.
  while (!context.Expired()) {
      element = new SinglePubInfo(); 
      // Each element is decoded with explicit tagging, so it reads its own tag and length.
      element.Decode(buffer, true, elemIndex);
      array_.Add(element);
  }
  // Copies the collected list into a typed array of exactly the decoded count.
  elements = new SinglePubInfo[array_.Count];
  {
    ICollection tmp_ = array_;
    object[] dst_ = elements;
    Asn1Util.ToArray(tmp_, dst_);
  }
  // Runs after the copy, so empty content leaves elements as a zero-length array before the
  // exception is thrown.
  if (elements.Length < 1) 
      throw new Asn1ConsVioException("elements (SIZE)",(long)elements.Length);
}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
  int sublen;
  // Checked before any bytes are written, so a failing value leaves nothing in the buffer from
  // this call.
  if (elements.Length < 1)
  	throw new Asn1ConsVioException("elements (SIZE)",(long)elements.Length);
  // Runs from the last index down to 0 because the buffer fills backward; with three elements,
  // index 2 is written first and the output reads 0, 1, 2.
  for (int i = elements.Length-1; i >= 0; i--) {
    sublen = elements[i].Encode(buffer, true);
    totalLength += sublen;
  }
  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}
  /// <summary>
  /// Prints each element at the caller's level under names such as pubInfos[0], pubInfos[1],
  /// without enclosing braces; a null array prints nothing.
  /// </summary>
  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    if (elements != null) {
      for (int i = 0; i < elements.Length; i++) {
        string ind_ = _varName + "[" + i + "]";
        elements[i].Print(_out, ind_, _level);
      }
    }
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/**
 * Represents a value of type 'PKIPublicationInfo_action'
 * defined in ASN.1 module 'CRMF'
 * <p>
 * Definition:
 * <pre>
 * PKIPublicationInfo_action ::= INTEGER { 
 * 		dontPublish(0),
 * 		pleasePublish(1) }
 *</pre>
 *
 * @see        Asn1Type
 **/
public class PKIPublicationInfo_action : Asn1Integer {

  /// <summary>
  /// Named values of the action INTEGER: 0 and 1.
  /// </summary>
  public const int dontPublish = 0;
  public const int pleasePublish = 1;
  static PKIPublicationInfo_action() {
    Asn1Type.SetKey2(_crmfValues._rtkey);
  }

  public PKIPublicationInfo_action() {
}

  /// <summary>
  /// Any long can be stored; this class adds no range check against the two named values.
  /// </summary>
  public PKIPublicationInfo_action(long value_) : base(value_) {
  }

}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
namespace tr.gov.galrebex.renvevik.esya.asn.crmf
{

using Asn1Exception                        = Com.Objsys.Asn1.Runtime.Asn1Exception;
using Asn1CodecException                   = Com.Objsys.Asn1.Runtime.Asn1CodecException;
using Asn1Type                             = Com.Objsys.Asn1.Runtime.Asn1Type;
using Asn1BerDecodeContext                 = Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext;
using Asn1BerEncodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer;
using Asn1BerDecodeBuffer                  = Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer;
using Asn1Tag                              = Com.Objsys.Asn1.Runtime.Asn1Tag;
using ConstraintValidationException        = Com.Objsys.Asn1.Runtime.ConstraintValidationException;
using IntHolder                            = Com.Objsys.Asn1.Runtime.IntHolder;
using Asn1EncodingRules                    = Com.Objsys.Asn1.Runtime.Asn1EncodingRules;
using Asn1Integer                          = Com.Objsys.Asn1.Runtime.Asn1Integer;
using Asn1Choice                           = Com.Objsys.Asn1.Runtime.Asn1Choice;
/// <summary>
/// SEQUENCE of a required INTEGER action followed by an optional SEQUENCE OF publication entries.
/// </summary>
public class PKIPublicationInfo : Asn1Type {

public PKIPublicationInfo() {
  Init();
}

    static PKIPublicationInfo() {
         Asn1Type.SetKey2(_crmfValues._rtkey);
    }

/// <summary>
/// Required: Decode throws when the INTEGER is missing, and Encode dereferences it without a null
/// check.
/// </summary>
public PKIPublicationInfo_action action;
/// <summary>
/// Null when absent; Encode then writes only the action, and Print skips it.
/// </summary>
public PKIPublicationInfo_pubInfos pubInfos;

    public PKIPublicationInfo(
        PKIPublicationInfo_action action_,
        PKIPublicationInfo_pubInfos pubInfos_)
    {
        action = action_;
        pubInfos = pubInfos_;
    }
    /// <summary>
    /// Leaves pubInfos null, so only the action is encoded.
    /// </summary>
    public PKIPublicationInfo(
        PKIPublicationInfo_action action_)
    {
        action = action_;
    }

    /// <summary>
    /// Wraps the number in a PKIPublicationInfo_action, so callers can pass 0 or 1 directly.
    /// </summary>
    public PKIPublicationInfo(
        long action_,
        PKIPublicationInfo_pubInfos pubInfos_)
    {
        action = new PKIPublicationInfo_action(action_);
        pubInfos = pubInfos_;
    }
    public PKIPublicationInfo(
        long action_)
    {
        action = new PKIPublicationInfo_action(action_);
    }
    public void Init() {
        action = null;
        pubInfos = null;
    }

// decode

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
  int totalLength =  ( explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength );
  Init ();
  Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, totalLength);IntHolder lenHolder = new IntHolder();
// The action must be a universal primitive INTEGER (tag 2).
if (context.MatchElemTag ((short)0, (short)0, 2, lenHolder, false)) {

    action = new PKIPublicationInfo_action ();
    action.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}else
    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);

// A following universal SEQUENCE is taken as pubInfos; if none is present, decoding ends with
// pubInfos left null.
if (context.MatchElemTag ((short)0, (short)32, 16, lenHolder, false)) {

    pubInfos = new PKIPublicationInfo_pubInfos ();
    pubInfos.Decode((Asn1BerDecodeBuffer)buffer, true, lenHolder.mValue);
}

}
// encode
public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
  int totalLength = 0;
       int sublen;

// Written before action because the buffer fills backward, so in the output the action precedes
// the list.
if (pubInfos != null) {

    sublen = pubInfos.Encode(buffer, true);
    totalLength += sublen;
}

// The INTEGER writes its own tag and length, since it is encoded with explicit tagging.
sublen =  action.Encode(buffer, true);
totalLength += sublen;

  if (explicitTagging) totalLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE, totalLength);
  return totalLength;
}

//print

  public override void Print(System.IO.TextWriter _out, string _varName, int _level)
  {
    Indent(_out, _level);
    _out.WriteLine(_varName + " ::= {");

  if (action != null) {
            action.Print(_out, "action", _level + 1);
  }

  if (pubInfos != null) {
            pubInfos.Print(_out, "pubInfos", _level + 1);
  }

    Indent(_out, _level);
    _out.WriteLine("}");
  }
}

} // namespace tr.gov.galrebex.renvevik.esya.asn.crmf
