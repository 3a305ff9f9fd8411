/*
 * Holds a SEQUENCE OF SelectedCommitmentTypes_element choices in the public elements array. Decode
 * reads one choice per pass until the enclosing length is used up. Encode writes the items last to
 * first and then the SEQUENCE header, and Print lists each item under an indexed name. An empty
 * sequence is accepted in both directions and gives a zero-length array.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class SelectedCommitmentTypes : Asn1Type {

  static SelectedCommitmentTypes () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  public SelectedCommitmentTypes () {
    elements = null;
  }

  /// <summary>
  /// Allocates numRecords null slots, which the caller must fill before Encode because Encode calls
  /// every element.
  /// </summary>
  public SelectedCommitmentTypes (int numRecords) {
    elements = new SelectedCommitmentTypes_element[numRecords];
  }

  public SelectedCommitmentTypes (SelectedCommitmentTypes_element[] elements_) {
    elements = elements_;
  }

  /// <summary>
  /// Throws when elements is null, as it is after the parameterless constructor.
  /// </summary>
  public int getLength () {
    return elements.Length;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer,
                      bool explicitTagging,
                      int implicitLength)
  {
    int elemLen;

    elemLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

    ArrayList _ASN1PList = new ArrayList ();
    Asn1BerDecodeContext _decodectxt = new Asn1BerDecodeContext (buffer, elemLen);

    int _count = 0;
    while (!_decodectxt.Expired ()) {
      SelectedCommitmentTypes_element o = new SelectedCommitmentTypes_element ();
      // Each element is a CHOICE that picks its alternative from the next tag, so no per-item tag
      // is matched here.
      o.Decode (buffer, true, _count);
       _ASN1PList.Add (o);
    }
    // Empty content gives a zero-length array rather than null.
    elements = new SelectedCommitmentTypes_element[_ASN1PList.Count];
    Asn1Util.ToArray (_ASN1PList, elements);
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _i;

    // Reverse order because the buffer grows backwards: with two items, elements[1] is written,
    // then elements[0], then the header, so elements[0] comes first in the output.
    for (_i = elements.Length - 1; _i >= 0; _i--) {
      int _LenOfBEncoding = elements[_i].Encode (buffer, true);
      totalEncodedLen += _LenOfBEncoding;
    }

    if (explicitTagging) {
      totalEncodedLen += buffer.EncodeTagAndLength
        (Asn1Tag.SEQUENCE, totalEncodedLen);

    }
    return totalEncodedLen;
  }

  public override void Print (TextWriter _out, string _varName, int _level)
  {
    if (elements != null) {
      for (int _i = 0; _i < elements.Length; _i++) {
        string elem_varName = _varName + "data[" + _i.ToString() + "]";
        elements[_i].Print (_out, elem_varName, _level);
      }
    }
  }

  public SelectedCommitmentTypes_element[] elements;
}
}
