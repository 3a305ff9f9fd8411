/*
 * Holds a SET OF RevocationInfoChoice as an array and reads or writes it in BER. Decode gathers
 * members until the content bounded by len is used up, Encode writes them last to first, and Print
 * lists each one under an indexed name. No minimum count is checked. An empty SET decodes to a
 * zero-length array, and a zero-length array encodes to a two-byte SET header when explicitTagging
 * is true.
 */
using System;
using ja;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RevocationInfoChoices

public class RevocationInfoChoices : Asn1Type
{ 
    public RevocationInfoChoice [] elements;

  static RevocationInfoChoices ()
  {
    Asn1Type.SetKey2 (_cmsValues._rtkey);
  }

  public RevocationInfoChoices ()
  {
    // Encode reads elements.Length, so elements must be assigned before encoding.
    elements = null;
  }
    
  public RevocationInfoChoices (int numRecords)
  {
    this.elements = new RevocationInfoChoice [numRecords];
  }
    
  public RevocationInfoChoices (RevocationInfoChoice [] elements_)
  {
    elements = elements_;
  }


  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    int len = explicitTagging ? 
      Asn1Type.MatchTag (buffer, Asn1Tag.SET) : implicitLength;

    ArrayList vect = new ArrayList ();

    Asn1BerDecodeContext _context = new Asn1BerDecodeContext (buffer, len);
    RevocationInfoChoice element;
    int _seqTagId = 0;
    while (!_context.Expired ()) {
      element = new RevocationInfoChoice ();
      // The 0 passed as implicitLength is ignored by RevocationInfoChoice.Decode, which chooses
      // its alternative from the tag it reads.
      element.Decode (buffer, true, _seqTagId);
  	  vect.Add (element);
    }
    this.elements = new RevocationInfoChoice [vect.Count];
    Asn1Util.ToArray ((ICollection)vect, this.elements);

    // match end-of-content
    if (explicitTagging && len == Asn1Const.INDEFINITE) 
      Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
      int xlen;
      // The reverse loop makes element 0 come first in the output, because each write lands in
      // front of the previous one.
      for (int i = this.elements.Length - 1; i >= 0; i--) 
      {
        xlen = this.elements [i].Encode (buffer, true);
        size += xlen;
      }



    // encode explicit tagging if present
    if (explicitTagging) {
      size += buffer.EncodeTagAndLength (Asn1Tag.SET, size);
    }

    return size+(0);
  }


  public override void Print (TextWriter _out, string _varName, int _level)
  {
    if (this.elements != null)
      for (int i = 0; i < this.elements.Length; i++) {
        String seqName = _varName + jd.I () + i.ToString () + jd.i ();
        this.elements [i].Print (_out, seqName, _level);
      }
  }

  
}
#endregion RevocationInfoChoices

}
