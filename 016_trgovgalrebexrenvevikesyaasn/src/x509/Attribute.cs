/*
 * Maps a SEQUENCE of an object identifier and a set of values, and reads and writes it as BER.
 * Decode resets both fields, then requires the identifier and then the set in that order, and
 * throws Asn1MissingRequiredException if either is missing. Encode writes the set, then the
 * identifier, then an optional SEQUENCE header. Equals and GetHashCode compare by field value, and
 * Print dumps the non-null fields.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class Attribute : Asn1Type {

    public Asn1ObjectIdentifier type;
    /// <summary>
    /// Decoded from and encoded as a BER SET, which is the second and last element of the sequence.
    /// </summary>
    public _SetOfAttributeValue values;

    static Attribute () {
    
      SetKey2(_ExplicitValues._rtkey);
   }
    public Attribute () {
      Init ();
   }
    public Attribute 
    (Asn1ObjectIdentifier type_,
     _SetOfAttributeValue values_) {

      type = type_;
      values = values_;
   }
    public Attribute 
    (int[] type_,
     _SetOfAttributeValue values_) {

      type = new Asn1ObjectIdentifier (type_);
      values = values_;
   }
    public void Init () {

      type = null;
      values = null;
   }
    public override bool Equals (object obj) {


      if (this == obj)
         return true;

      if (!(obj is Attribute))
         return false;
      // After the type check, a null field matches only a null field and non-null fields use their
      // own Equals.
      Attribute lObj = (Attribute) obj;


      if (type == null) {

         if (lObj.type != null) return false;
      }
      else {
         if (!type.Equals (lObj.type))
            return false;
      }

      if (values == null) {

         if (lObj.values != null) return false;
      }
      else {
         if (!values.Equals (lObj.values))
            return false;
      }


      return true;
   }

    /// <summary>
    /// For example, type hash 2 and values hash 3 give 31*(31+2)+3 = 1026.
    /// </summary>
    public override int GetHashCode() {
      int result = 1;

      if (type != null)
         result = 31 * result + type.GetHashCode ();

      if (values != null)
         result = 31 * result + values.GetHashCode ();


      return result;
   }
    public override void Decode
      (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {
      int lenRemain = explicitTagging ?
         MatchTag (buffer, Asn1Tag.SEQUENCE) : implicitLength;

      // Initialize
      Init ();

      Asn1BerDecodeContext context_;
      IntHolder bytesDecoded = new IntHolder ();
      context_ = new Asn1BerDecodeContext(buffer, lenRemain);

      // Universal tag 6, OBJECT IDENTIFIER, must come first.
      if (context_.MatchElemTag (0, 0, 6, bytesDecoded, false)) {

         type = new Asn1ObjectIdentifier ();
         type.Decode (buffer, true, bytesDecoded.mValue);
      } else throw new Asn1MissingRequiredException (buffer)
		;

      // Universal constructed tag 17 is the BER SET tag. Its content length is passed on to the
      // set's Decode.
      if (context_.MatchElemTag (0, 32, 17, bytesDecoded, false)) {

         values = new _SetOfAttributeValue ();
         values.Decode (buffer, true, bytesDecoded.mValue);
      }
      else throw new Asn1MissingRequiredException (buffer)
		;
   }

    public override int Encode
      (Asn1BerEncodeBuffer buffer, bool explicitTagging)  {
      int encodedLength = 0;
      int len;

      // Written first because the buffer fills from the end, so in the output it follows the
      // identifier. Both fields must be non-null here.
      len = values.Encode (buffer, true);
      encodedLength += len;

      len = type.Encode (buffer, true);
      encodedLength += len;

      // When explicitTagging is false the caller provides the outer tag, for example when the
      // attribute is implicitly tagged.
      if (explicitTagging) {
         encodedLength += buffer.EncodeTagAndLength
            (Asn1Tag.SEQUENCE, encodedLength);
      }

      return encodedLength;
   }

    public override void Print (TextWriter _out, string _varName, int _level) {

      Indent (_out, _level);
      _out.WriteLine (_varName + ja.jd.A());

      if (type != null) {
         type.Print (_out, ja.jd.g(), _level + 1);
      }

      if (values != null) {
         values.Print (_out, ja.jd.H(), _level + 1);
      }

      Indent (_out, _level);
      _out.WriteLine (ja.jd.b());
   }

}
}
