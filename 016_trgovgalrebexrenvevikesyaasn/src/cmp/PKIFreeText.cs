/*
 * Holds a SEQUENCE OF UTF8String that must contain at least one string, and converts it to and
 * from BER. Decode collects strings until the sequence's length is used up, and Encode writes them
 * from last to first. Both reject an empty list with Asn1ConsVioException.
 */
using System.IO;
using System.Collections;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
public class PKIFreeText: Asn1Type {

public Asn1UTF8String[] elements;
static PKIFreeText()
{
Asn1Type.SetKey2(_cmpValues._rtkey);}
public PKIFreeText()
{
	this.elements = null;
}

/// <summary>
/// The slots start as null, and each must be filled before Encode, which calls Encode on every
/// entry.
/// </summary>
public PKIFreeText(int numRecords)
{
	elements = new Asn1UTF8String[numRecords];
}

public PKIFreeText(Asn1UTF8String[] elements_)
{
	elements = elements_;
}

/// <summary>
/// Throws NullReferenceException while elements is null, as it is after the parameterless
/// constructor.
/// </summary>
public int getLength()
{
	return elements.Length;
}

public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
{
  // With explicit tagging, the SEQUENCE tag is matched and its length bounds the loop; otherwise
  // the caller's implicitLength does.
  int elemLen_ = explicitTagging ? MatchTag(buffer,
                                 Asn1Tag.SEQUENCE) : implicitLength;

  /* Decode SEQUENCE OF record components */

  ArrayList vec_ = new ArrayList ();
  Asn1BerDecodeContext lenCtx_ =
                         new Asn1BerDecodeContext (buffer, elemLen_);

  int lenVal = 0;
  while (!lenCtx_.Expired ()) {
    Asn1UTF8String element_ = new Asn1UTF8String();
    // Each string is decoded with its own UTF8String tag, with lenVal passed as 0.
    element_.Decode (buffer, true, lenVal);
    vec_.Add (element_);
  }

  elements = new Asn1UTF8String[vec_.Count];
  Asn1Util.ToArray (vec_, elements);

  // The size check comes after decoding, so an empty sequence is read fully and then rejected.
  if (elements.Length < 1) {
    throw new Asn1ConsVioException (this.GetType().Name, elements.Length);
  }

  return ;
}


public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
{
  int totalEncodedLen_ = 0;
  int encodedLen_;

  if (elements.Length < 1) {
    throw new Asn1ConsVioException (this.GetType().Name, elements.Length);
  }

  // Walks from the last element to the first because the buffer is filled back to front. Element 0
  // thus ends up first in the output, and the SEQUENCE header goes before all of them.
  for (int i = elements.Length - 1; i >= 0; i--) {
    encodedLen_ = elements[i].Encode(buffer, true);
    totalEncodedLen_ += encodedLen_;
  }

  if (explicitTagging) {
    totalEncodedLen_ += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE,
                                                   totalEncodedLen_);
  }

  return totalEncodedLen_;
}



public override void Print(TextWriter _out, string _varName, int _level)
{
  if (elements != null) {
    for (int i = 0; i < elements.Length; i++) {
      string newvarName_ = _varName + "["+i+"]";
      // Each string prints at the same level under an indexed name, such as text[0] and text[1].
      // Nothing prints when elements is null.
      elements[i].Print(_out, newvarName_, _level);
    }
  }
}


}
}
