/*
 * Represents a SEQUENCE of a required EnuRevReq, encoded as a universal ENUMERATED, followed by an
 * optional SignPolExtensions, encoded as a universal SEQUENCE, with no context tags. Decode clears
 * both fields, throws if the ENUMERATED is missing, and reads the extensions only if a SEQUENCE
 * tag follows. Encode writes the extensions first and the enumeration after, since the buffer is
 * built backwards. The one-argument constructor leaves exRevReq null, which marks it absent.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class RevReq : Asn1Type {

  static RevReq () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  public RevReq () {
    Init ();
  }

  public RevReq
  (EnuRevReq enuRevReq_,
   SignPolExtensions exRevReq_)
   {
    enuRevReq = enuRevReq_;
    exRevReq = exRevReq_;
  }

  public RevReq
  (EnuRevReq enuRevReq_)
   {
    enuRevReq = enuRevReq_;
  }

  /// <summary>
  /// Decode calls this first, so exRevReq from an earlier decode does not remain when the
  /// extensions are absent.
  /// </summary>
  public void Init () {
    enuRevReq = null;
    exRevReq = null;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer,
                      bool explicitTagging,
                      int implicitLength)
  {
    int elemLen;

    elemLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;
    Init ();

    Asn1BerDecodeContext subDecodeCtxt;
    subDecodeCtxt = new Asn1BerDecodeContext (buffer, elemLen);

    bool _seqOptMatched;
    IntHolder _remElemLen=new IntHolder();

    // Universal class 0, primitive form 0 and number 10 make up the BER ENUMERATED tag; the
    // required component must come first.
    bool _ae0= subDecodeCtxt.MatchElemTag((short)0,
         (short)0,
         10,
                                             _remElemLen, false);
    if (_ae0) {
      // Reads the raw integer from the content already matched and converts it through
      // EnuRevReq.ValueOf.
      int _enu =
      buffer.DecodeEnumValue (Asn1Enumerated._TAG, true, _remElemLen.mValue);
      enuRevReq = EnuRevReq.ValueOf (_enu);
    }
    else {
      // A missing or differently tagged first element stops decoding here, before any extensions
      // are looked at.
      throw new Asn1MissingRequiredException (buffer);
    }


    // Number 16 with the constructed form 32 is the universal SEQUENCE tag; if it is absent,
    // exRevReq stays null.
    _seqOptMatched = subDecodeCtxt.MatchElemTag((short)0,
        (short)32,
        16,
                                                       _remElemLen, false);
    if (_seqOptMatched) {
      exRevReq = new SignPolExtensions ();
      exRevReq.Decode (buffer, true, _remElemLen.mValue);
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _totalEncodedLen;


if (exRevReq != null) {
  _totalEncodedLen = exRevReq.Encode (buffer, true);
  totalEncodedLen += _totalEncodedLen;
}
// Not null-checked, so enuRevReq must be set before encoding; after the parameterless constructor
// it is null and this call throws.
_totalEncodedLen = enuRevReq.Encode (buffer, true);
totalEncodedLen += _totalEncodedLen;

    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength
        (Asn1Tag.SEQUENCE, totalEncodedLen);

    }
    return totalEncodedLen;
  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    Indent (_out, _level);
    _out.WriteLine (_varName + " ::= " + "{");
// Print skips a null enuRevReq, so it can show a partly filled object that Encode would reject.
if (enuRevReq != null) {
  enuRevReq.Print (_out, "enuRevReq", _level+1);
}
if (exRevReq != null) {
  exRevReq.Print (_out, "exRevReq", _level+1);
}
    Indent (_out, _level);
    _out.WriteLine ("}");
  }

  public EnuRevReq enuRevReq;
  public SignPolExtensions exRevReq;
}
}
