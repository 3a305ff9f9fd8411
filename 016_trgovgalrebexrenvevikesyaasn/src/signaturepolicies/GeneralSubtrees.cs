/*
 * Holds a SEQUENCE OF GeneralSubtree values in the public elements array. Decode reads items until
 * the enclosing length is used up, Encode writes them back last to first, and Print writes each
 * item under an indexed name. Both Decode and Encode require at least one element and throw a
 * constraint-violation exception for an empty list.
 */
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
public class GeneralSubtrees : Asn1Type {

  /// <summary>
  /// Registers the shared runtime key from _signaturepoliciesValues before any instance is used;
  /// each class shown here does the same in its static constructor.
  /// </summary>
  static GeneralSubtrees () {
    SetKey2(_signaturepoliciesValues._rtkey);
  }

  public GeneralSubtrees () {
    elements = null;
  }

  public GeneralSubtrees (int numRecords) {
    elements = new GeneralSubtree[numRecords];
  }

  public GeneralSubtrees (GeneralSubtree[] elements_) {
    elements = elements_;
  }

  /// <summary>
  /// Throws when elements is still null, as it is after the parameterless constructor.
  /// </summary>
  public int getLength () {
    return elements.Length;
  }

  public override void Decode (Asn1BerDecodeBuffer buffer,
                      bool explicitTagging,
                      int implicitLength)
  {
    int elemLen;

    // With explicit tagging the outer SEQUENCE tag is consumed and its length is used; otherwise
    // the caller's implicitLength bounds the content.
    elemLen = explicitTagging ? MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

    ArrayList _ASN1PList = new ArrayList ();
    Asn1BerDecodeContext _decodectxt = new Asn1BerDecodeContext (buffer, elemLen);

    int _count = 0;
    // Each pass decodes one complete GeneralSubtree, including its own tag, until the context
    // reports that elemLen bytes are used up.
    while (!_decodectxt.Expired ()) {
      GeneralSubtree o = new GeneralSubtree ();
      o.Decode (buffer, true, _count);
       _ASN1PList.Add (o);
    }
    // Copies the collected items into a fresh array, replacing whatever elements held before.
    elements = new GeneralSubtree[_ASN1PList.Count];
    Asn1Util.ToArray (_ASN1PList, elements);
  if (elements.Length < 1) {
    throw new Asn1ConsVioException ("elements", (long) elements.Length);
  }
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int totalEncodedLen = 0;
    int _i;

  if (elements.Length < 1) {
    throw new Asn1ConsVioException ("elements", (long) elements.Length);
  }
  // Items are encoded from last to first, and the SEQUENCE header comes after its content, because
  // this buffer builds the encoding backwards from its end.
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
        // The suffix is appended directly to _varName, so "x" gives "xdata[0]", "xdata[1]", and
        // each item prints at the same level.
        string elem_varName = _varName + "data[" + _i.ToString() + "]";
        elements[_i].Print (_out, elem_varName, _level);
      }
    }
  }

  public GeneralSubtree[] elements;
}
}
