/*
 * Holds a SET OF RecipientInfo as a plain array and reads or writes it in BER, requiring at least
 * one member in both directions. Decode collects members until the content bounded by len is used
 * up. Encode writes them last to first, and Print lists each member under a name built from
 * _varName and its index.
 */
using System;
using ja;
using System.IO;
using System.Collections;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
#region RecipientInfos

public class RecipientInfos : Asn1Type
{ 
    public RecipientInfo [] elements;

  static RecipientInfos ()
  {
    Asn1Type.SetKey2 (_cmsValues._rtkey);
  }

  public RecipientInfos ()
  {
    elements = null;
  }
    
  public RecipientInfos (int numRecords)
  {
    // Every slot starts null and must be filled before Encode, which calls Encode on each element.
    this.elements = new RecipientInfo [numRecords];
  }
    
  public RecipientInfos (RecipientInfo [] elements_)
  {
    elements = elements_;
  }


  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
  {
    int len = explicitTagging ? 
      Asn1Type.MatchTag (buffer, Asn1Tag.SET) : implicitLength;

    ArrayList vect = new ArrayList ();

    Asn1BerDecodeContext _context = new Asn1BerDecodeContext (buffer, len);
    RecipientInfo element;
    int _seqTagId = 0;
    while (!_context.Expired ()) {
      element = new RecipientInfo ();
      // The 0 passed as implicitLength is not read by RecipientInfo.Decode, which picks its
      // alternative from the tag in the buffer.
      element.Decode (buffer, true, _seqTagId);
  	  vect.Add (element);
    }
    this.elements = new RecipientInfo [vect.Count];
    Asn1Util.ToArray ((ICollection)vect, this.elements);

    // An empty set is rejected with Asn1ConsVioException carrying the count 0; Encode applies the
    // same rule.
    if (this.elements.Length < (int)1)
      throw new Asn1ConsVioException (jd.h(), this.elements.Length);

    // match end-of-content
    if (explicitTagging && len == Asn1Const.INDEFINITE) 
      Asn1Type.MatchTag (buffer, Asn1Tag.EOC);
  }

  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
  {
    int size = 0;
      if (this.elements.Length < (int)1)
        throw new Asn1ConsVioException (jd.h(), this.elements.Length);

      int xlen;
      // The loop runs in reverse because the buffer grows from the back. With three members,
      // element 2 is written first and element 0 ends up first in the output.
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
#endregion RecipientInfos

}
