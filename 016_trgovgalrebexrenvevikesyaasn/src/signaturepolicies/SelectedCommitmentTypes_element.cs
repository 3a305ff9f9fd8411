/*
 * Implements a CHOICE between a NULL alternative (id 1, empty) and a CommitmentType alternative
 * (id 2, recognizedCommitmentType), chosen by the universal tag that comes next. Decode peeks at
 * the tag, rewinds, and lets the chosen type decode its own tag and content. Encode dispatches on
 * the stored choice id, and Print names the alternative through ElemName. Set_empty and
 * Set_recognizedCommitmentType fill the choice with the matching id.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class SelectedCommitmentTypes_element : Asn1Choice {

  static SelectedCommitmentTypes_element () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }
  /// <summary>
  /// Choice ids passed to SetElement; Decode, Encode and ElemName repeat these numbers as literals,
  /// so they must stay in step.
  /// </summary>
  public const byte _EMPTY = 1;

  public const byte _RECOGNIZEDCOMMITMENTTYPE = 2;

  public SelectedCommitmentTypes_element ()
  {
  }

  public SelectedCommitmentTypes_element
  (byte choiceId_, Asn1Type element_)
  {
    SetElement (choiceId_, element_);
  }

  public override string ElemName
  {
    get {
    switch(choiceID)
    {
      case 1:
        return "empty";
      case 2:
        return "recognizedCommitmentType";
      default:
        return "Unknown";
    }
    }
  }

  public void Set_empty ()
  {
    // Stores the shared Asn1Null.NULL_VALUE instance rather than a new object.
    SetElement(_EMPTY, Asn1Null.NULL_VALUE);
  }

  public void Set_recognizedCommitmentType (CommitmentType value)
  {
    SetElement(_RECOGNIZEDCOMMITMENTTYPE, value);
  }

  public override void Decode
  (Asn1BerDecodeBuffer buffer,
   bool explicitTagging, int implicitLength)
  {
    Asn1Tag _tag = new Asn1Tag ();
    // Marks the position so the tag can be read here for dispatch and then read again by the
    // chosen alternative after Reset.
    buffer.Mark ();
    int tmpLen = buffer.DecodeTagAndLength (_tag);
    // Universal class, primitive form and number 5 make up the BER NULL tag.
    if (_tag.Equals((short)0, (short)0, 5)) {
      buffer.Reset ();
      Asn1Null _o = new Asn1Null ();
      _o.Decode (buffer, true, tmpLen);
      SetElement(_EMPTY, _o);
      return;
    }
    else if (_tag.Equals((short)0, (short)32, 16)) {
      buffer.Reset ();
      CommitmentType _o = new CommitmentType ();
      _o.Decode (buffer, true, tmpLen);
      SetElement(_RECOGNIZEDCOMMITMENTTYPE, _o);
      return;
    }
    else {
      // Any other tag is rejected rather than skipped.
      throw new Asn1InvalidChoiceOptionException (buffer, _tag);
    }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _totalEncodedLen;

    // Any choice id other than 1 or 2 reaches the default branch and throws before anything is
    // written.
    switch (choiceID) {
      case 1:
        _totalEncodedLen = ((Asn1Null)GetElement()).Encode(buffer, true);
        totalEncodedLen += _totalEncodedLen;
        break;
      case 2:
        _totalEncodedLen = ((CommitmentType)GetElement()).Encode(buffer, true);
        totalEncodedLen += _totalEncodedLen;
        break;
      default:
        throw new Asn1InvalidChoiceOptionException ();
    }
    return totalEncodedLen;
  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    Indent (_out, _level);
    _out.WriteLine (_varName + " ::= " + "{");
    // When no alternative is set, only the braces are printed.
    if (element != null) {
      element.Print (_out, ElemName, _level + 1);
    }
    Indent (_out, _level);
    _out.WriteLine ("}");
  }
}
}
