/*
 * Represents a SEQUENCE of two optional non-negative INTEGERs: requireExplicitPolicy under context
 * tag [0] and inhibitPolicyMapping under [1]. Each is held as an Asn1Integer that is null when
 * absent. Decode clears both fields, matches [0] and then [1], and rejects negative values. Encode
 * repeats the non-negative check, writes [1] before [0] into the backward-built buffer, and then
 * adds the SEQUENCE header.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class PolicyConstraints : Asn1Type {

  static PolicyConstraints () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  public PolicyConstraints () {
    Init ();
  }

  public PolicyConstraints
  (Asn1Integer requireExplicitPolicy_,
   Asn1Integer inhibitPolicyMapping_)
   {
    requireExplicitPolicy = requireExplicitPolicy_;
    inhibitPolicyMapping = inhibitPolicyMapping_;
  }

  /// <summary>
  /// Wraps both numbers, so an instance built here always encodes both [0] and [1]; a negative
  /// argument is caught only when Encode runs.
  /// </summary>
  public PolicyConstraints
  (long requireExplicitPolicy_,
   long inhibitPolicyMapping_)
   {
    requireExplicitPolicy = new Asn1Integer(requireExplicitPolicy_);
    inhibitPolicyMapping = new Asn1Integer(inhibitPolicyMapping_);
  }

  public void Init () {
    requireExplicitPolicy = null;
    inhibitPolicyMapping = null;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer,
                      bool explicitTagging,
                      int implicitLength)
  {
    int elemLen;

    elemLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
    // Clears both fields so a value from an earlier decode cannot remain when its tag is absent.
    Init ();

    Asn1BerDecodeContext subDecodeCtxt;
    subDecodeCtxt = new Asn1BerDecodeContext (buffer, elemLen);

    bool _seqOptMatched;
    IntHolder _remElemLen=new IntHolder();

    // 128 and 32 are the BER context-specific class and constructed form, so [0] wraps a complete
    // universal INTEGER that keeps its own tag.
    _seqOptMatched = subDecodeCtxt.MatchElemTag((short)128,(short)32,0,
                                                       _remElemLen, true);
    if (_seqOptMatched) {
      requireExplicitPolicy = new Asn1Integer ();
      requireExplicitPolicy.Decode (buffer, true, _remElemLen.mValue);
      // Enforces a lower bound of 0: a decoded -1 throws Asn1ConsVioException naming
      // requireExplicitPolicy, while 0 is accepted.
      if (requireExplicitPolicy.mValue < 0L) {
        throw new Asn1ConsVioException (
        "requireExplicitPolicy", requireExplicitPolicy.mValue);
      }
    }

    _seqOptMatched = subDecodeCtxt.MatchElemTag((short)128,(short)32,1,
                                                       _remElemLen, true);
    if (_seqOptMatched) {
      inhibitPolicyMapping = new Asn1Integer ();
      inhibitPolicyMapping.Decode (buffer, true, _remElemLen.mValue);
      if (inhibitPolicyMapping.mValue < 0L) {
        throw new Asn1ConsVioException (
        "inhibitPolicyMapping", inhibitPolicyMapping.mValue);
      }
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _totalEncodedLen;


// Handled before [0] because the buffer is filled from its end, so [1] lands after [0] in the
// final bytes.
if (inhibitPolicyMapping != null) {
  // Checked again at encode time because the fields are public and can be given negative values
  // directly.
  if (inhibitPolicyMapping.mValue < 0L) {
    throw new Asn1ConsVioException (
    "inhibitPolicyMapping", inhibitPolicyMapping.mValue);
  }
  _totalEncodedLen = inhibitPolicyMapping.Encode (buffer, true);
  _totalEncodedLen += buffer.EncodeTagAndLength ((short)128,(short)32, 1,
  _totalEncodedLen);
  totalEncodedLen += _totalEncodedLen;
}
if (requireExplicitPolicy != null) {
  if (requireExplicitPolicy.mValue < 0L) {
    throw new Asn1ConsVioException (
    "requireExplicitPolicy", requireExplicitPolicy.mValue);
  }
  _totalEncodedLen = requireExplicitPolicy.Encode (buffer, true);
  // Adds the [0] wrapper around the INTEGER just written; its length is that INTEGER's full
  // encoded size, including its tag.
  _totalEncodedLen += buffer.EncodeTagAndLength ((short)128,(short)32, 0,
  _totalEncodedLen);
  totalEncodedLen += _totalEncodedLen;
}

    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength
        (Asn1Tag.SEQUENCE, totalEncodedLen);

    }
    // The returned count covers the wrappers and, with explicit tagging, the SEQUENCE header too.
    return totalEncodedLen;
  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    Indent (_out, _level);
    _out.WriteLine (_varName + " ::= " + "{");
if (requireExplicitPolicy != null) {
  requireExplicitPolicy.Print (_out, "requireExplicitPolicy", _level+1);
}
if (inhibitPolicyMapping != null) {
  inhibitPolicyMapping.Print (_out, "inhibitPolicyMapping", _level+1);
}
    Indent (_out, _level);
    _out.WriteLine ("}");
  }

  public Asn1Integer requireExplicitPolicy;
  public Asn1Integer inhibitPolicyMapping;
}
}
