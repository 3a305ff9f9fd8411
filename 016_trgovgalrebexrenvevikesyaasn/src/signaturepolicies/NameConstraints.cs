/*
 * Represents a SEQUENCE of two optional GeneralSubtrees lists: permittedSubtrees under context tag
 * [0] and excludedSubtrees under [1], each tag wrapping a full inner SEQUENCE. Decode resets both
 * fields to null and then fills whichever tags are present, checking [0] before [1]. Encode writes
 * [1] before [0] into the backward-built buffer and then adds the outer SEQUENCE header. A null
 * field means the component is absent, and both Encode and Print skip it.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class NameConstraints : Asn1Type {

  static NameConstraints () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  public NameConstraints () {
    Init ();
  }

  public NameConstraints
  (GeneralSubtrees permittedSubtrees_,
   GeneralSubtrees excludedSubtrees_)
   {
    permittedSubtrees = permittedSubtrees_;
    excludedSubtrees = excludedSubtrees_;
  }

  /// <summary>
  /// Decode calls this before parsing, so a field from an earlier decode never survives when its
  /// component is absent.
  /// </summary>
  public void Init () {
    permittedSubtrees = null;
    excludedSubtrees = null;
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

    // In BER, 128 is the context-specific class and 32 the constructed form, so this looks for a
    // constructed [0] as the next element.
    _seqOptMatched = subDecodeCtxt.MatchElemTag((short)128,(short)32,0,
                                                       _remElemLen, true);
    if (_seqOptMatched) {
      int _dataLen = buffer.ByteCount;
      permittedSubtrees = new GeneralSubtrees ();
      // Decoded with explicit tagging because [0] wraps a complete SEQUENCE rather than replacing
      // its tag.
      permittedSubtrees.Decode (buffer, true, _remElemLen.mValue);
      // Compares the bytes actually consumed with the length declared by [0]; a difference throws
      // an invalid-length exception unless the reported length is -9999.
      if (buffer.ByteCount - _dataLen != _remElemLen.mValue &&
      _remElemLen.mValue != -9999) {
        throw new Asn1InvalidLengthException ();
      }
    }

    // Checked after [0], so an encoding with only [1] still matches; if neither tag is present
    // both fields stay null.
    _seqOptMatched = subDecodeCtxt.MatchElemTag((short)128,(short)32,1,
                                                       _remElemLen, true);
    if (_seqOptMatched) {
      int _dataLen = buffer.ByteCount;
      excludedSubtrees = new GeneralSubtrees ();
      excludedSubtrees.Decode (buffer, true, _remElemLen.mValue);
      if (buffer.ByteCount - _dataLen != _remElemLen.mValue &&
      _remElemLen.mValue != -9999) {
        throw new Asn1InvalidLengthException ();
      }
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _totalEncodedLen;


// Written first because the buffer grows from its end, so [1] ends up after [0] in the output
// bytes.
if (excludedSubtrees != null) {
  _totalEncodedLen = excludedSubtrees.Encode (buffer, true);
  // Wraps the inner SEQUENCE in a constructed [1] tag whose length covers only that SEQUENCE.
  _totalEncodedLen += buffer.EncodeTagAndLength ((short)128,(short)32, 1,
  _totalEncodedLen);
  totalEncodedLen += _totalEncodedLen;
}
if (permittedSubtrees != null) {
  _totalEncodedLen = permittedSubtrees.Encode (buffer, true);
  _totalEncodedLen += buffer.EncodeTagAndLength ((short)128,(short)32, 0,
  _totalEncodedLen);
  totalEncodedLen += _totalEncodedLen;
}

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
// Absent lists are omitted, and the items of a present list print one level deeper under names
// such as "permittedSubtreesdata[0]".
if (permittedSubtrees != null) {
  permittedSubtrees.Print (_out, "permittedSubtrees", _level+1);
}
if (excludedSubtrees != null) {
  excludedSubtrees.Print (_out, "excludedSubtrees", _level+1);
}
    Indent (_out, _level);
    _out.WriteLine ("}");
  }

  public GeneralSubtrees permittedSubtrees;
  public GeneralSubtrees excludedSubtrees;
}
}
