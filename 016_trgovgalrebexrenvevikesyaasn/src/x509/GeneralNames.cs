/*
 * Holds a non-empty list of GeneralName values as a BER SEQUENCE OF, decoding, encoding, printing
 * and comparing it. Each element is reached through an Asn1Type cast. Decode fills elements from
 * the buffer before checking the count, and Encode checks the count before writing anything.
 * Equality and hashing depend only on the contents of the public elements array.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {



  public class GeneralNames : Com.Objsys.Asn1.Runtime.Asn1Type {
    static GeneralNames() {	SetKey2(_ImplicitValues._rtkey); }

    public GeneralNames () {
      elements = null;
    }

    public GeneralNames (int numRecords) {
      elements = new GeneralName[numRecords];
    }

    public GeneralNames (GeneralName[] elements_) {
      elements = elements_;
    }

    /// <summary>
    /// Throws NullReferenceException if elements is null, for example before any decode.
    /// </summary>
    public int getLength () {           return (elements.Length); }
    
    public override bool Equals (object obj) {
      if (this == obj) return true;

      if (! (obj is GeneralNames)) return false;

      GeneralName[] anElements = ((GeneralNames)obj).elements;
      if (elements == null && anElements != null) return false;
      if (elements != null && anElements == null) return false;
      // Null on both sides counts as equal, and an empty array equals another empty array through
      // the loop below.
      if (elements == null && anElements == null) return true;

      if (elements.Length != anElements.Length) return false;

      for (int element_ = 0; element_ < elements.Length; element_++) {
        if (elements[element_] == null && anElements[element_] != null) 
          return false;
        if (anElements[element_] == null && elements[element_] != null) 
          return false;
        // After the two mismatch checks, this compares only entries that are both non-null; two
        // null entries count as a match.
        if (anElements[element_] != null || elements[element_] != null)
          if (! ((Asn1Type)elements[element_]).Equals ((Asn1Type)anElements[element_]))
            return false;
      }

      return true;
    }

    public override int GetHashCode () {
      int result_ = 1;

      if (elements != null) {
        for (int i_ = 0; i_ < elements.Length; i_++) 	{
          // Hashing starts from 1 and folds in each non-null entry as 31*result plus its hash.
          // With hashes 2 and 3 this gives 31*(31+2)+3 = 1026.
          if (elements[i_] != null) 
            result_ = 31*result_ + elements[i_].GetHashCode();
        }
      }

      return result_;
    }

    public override void Decode (Asn1BerDecodeBuffer buffer, 
                                 bool explicitTagging,
                                 int implicitLength)
    {
      // Explicit tagging reads the SEQUENCE header to get the content length; otherwise the caller
      // has already consumed the header and passes implicitLength.
      int aLen = explicitTagging ?
        MatchTag(buffer, Asn1Tag.SEQUENCE) :
        implicitLength;

      ArrayList recList = new ArrayList ();
      Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, aLen);

      GeneralName o;
      Int32 i = 0;

      // The loop ends when the bounded content length is used up, so a zero-length content yields
      // no elements.
      while (! context.Expired()) {
        o = new GeneralName();
        ((Asn1Type)o).Decode (buffer, true, i);
        recList.Add (o);
      }

      elements = new GeneralName[recList.Count];
      Asn1Util.ToArray (recList, elements);

      // Rejects an empty list only after elements has been reassigned.
      if (elements.Length < 1)  {
        throw new Asn1ConsVioException (ja.jd.h(), elements.Length);
      }

    }

    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
      int encodedLength = 0;

      // Checked before any byte is written, so an empty list leaves the buffer unchanged.
      if (elements.Length < 1)  {
        throw new Asn1ConsVioException (ja.jd.h(), elements.Length);
      }

      // Encoding runs backward through the array because the buffer grows toward its start, and
      // the summed lengths give the content length for the header.
      for (int i = elements.Length - 1; i >= 0; i--) {
        int _aLen = ((Asn1Type)elements[i]).Encode (buffer, true);
        encodedLength += _aLen;
      }

      if (explicitTagging) {
        encodedLength += buffer.EncodeTagAndLength (Asn1Tag.SEQUENCE,
                                                      encodedLength);
      }
      return encodedLength;
    }

    public override void Print (TextWriter _out, System.String _varName, int _level) 
    {
      if (elements != null) {

        for (int i = 0; i < elements.Length; i++) {
          // Each element's name combines _varName, fixed text and the index i, and every element
          // is printed at the same _level.
          System.String __varName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
          ((Asn1Type)elements[i]).Print (_out, __varName, _level);
        }
      }
    }

    public GeneralName[] elements;
  }
}
