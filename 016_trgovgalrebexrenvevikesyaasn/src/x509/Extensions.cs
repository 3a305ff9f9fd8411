/*
 * Holds a non-empty list of Extension values as a BER SEQUENCE OF and converts it to and from BER.
 * Decode reads elements until the enclosing length is used up and rejects an empty result. Encode
 * rejects an empty list, writes the elements last to first, then writes the SEQUENCE tag in front
 * when asked. Equals and GetHashCode compare the public elements array entry by entry.
 */
using System;
using System.Collections;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {



  public class Extensions : Com.Objsys.Asn1.Runtime.Asn1Type {
    static Extensions() {	SetKey2(_ExplicitValues._rtkey); }

    public Extensions () {
      elements = null;
    }

    public Extensions (int numRecords) {
      elements = new Extension[numRecords];
    }

    public Extensions (Extension[] elements_) {
      elements = elements_;
    }

    /// <summary>
    /// Reads elements.Length directly, so it throws NullReferenceException when elements was never
    /// set, as after the parameterless constructor.
    /// </summary>
    public int getLength () {           return (elements.Length); }
    
    public override bool Equals (object obj) {
      if (this == obj) return true;

      if (! (obj is Extensions)) return false;

      Extension[] anElements = ((Extensions)obj).elements;
      if (elements == null && anElements != null) return false;
      if (elements != null && anElements == null) return false;
      // Two null arrays count as equal; from here on both arrays are non-null.
      if (elements == null && anElements == null) return true;

      if (elements.Length != anElements.Length) return false;

      for (int element_ = 0; element_ < elements.Length; element_++) {
        if (elements[element_] == null && anElements[element_] != null) 
          return false;
        if (anElements[element_] == null && elements[element_] != null) 
          return false;
        // The two checks above leave each pair either both null or both non-null, and only a
        // non-null pair is compared.
        if (anElements[element_] != null || elements[element_] != null)
          if (! elements[element_].Equals (anElements[element_]))
            return false;
      }

      return true;
    }

    public override int GetHashCode () {
      int result_ = 1;

      if (elements != null) {
        for (int i_ = 0; i_ < elements.Length; i_++)  {
          // Null entries are skipped, so [null, x] and [x] hash alike. For two entries hashing 5
          // and 7 the result is 31*(31*1+5)+7 = 1123.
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
      // With explicit tagging the SEQUENCE tag is matched and its length bounds the contents;
      // otherwise implicitLength does.
      int aLen = explicitTagging ?
        MatchTag(buffer, Asn1Tag.SEQUENCE) :
        implicitLength;

      ArrayList recList = new ArrayList ();
      Asn1BerDecodeContext context = new Asn1BerDecodeContext (buffer, aLen);

      Extension o;
      Int32 i = 0;

      // Elements are decoded one after another with their own tags until the context reports the
      // bounded length consumed.
      while (! context.Expired()) {
        o = new Extension();
        o.Decode (buffer, true, i);
        recList.Add (o);
      }

      elements = new Extension[recList.Count];
      Asn1Util.ToArray (recList, elements);

      // This check runs after elements has been replaced, so a failed decode still leaves a
      // zero-length array behind.
      if (elements.Length < 1)  {
        throw new Asn1ConsVioException (ja.jd.h(), elements.Length);
      }

    }

    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
    {
      int encodedLength = 0;

      if (elements.Length < 1)  {
        throw new Asn1ConsVioException (ja.jd.h(), elements.Length);
      }

      // The buffer fills from its end backward, so writing the last element first leaves the
      // elements in array order.
      for (int i = elements.Length - 1; i >= 0; i--) {
        int _aLen = elements[i].Encode (buffer, true);
        encodedLength += _aLen;
      }

      // The tag and length land in front of the contents just written. When explicitTagging is
      // false, the caller writes its own tag.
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
          System.String __varName = _varName + ja.jd.I() + i.ToString() + ja.jd.i();
          elements[i].Print (_out, __varName, _level);
        }
      }
    }

    public Extension[] elements;
  }
}
