/*
 * Maps a SEQUENCE of an object identifier followed by a value of any type held in an explicit
 * context tag [0], and reads and writes it as BER. Decode resets both fields, then requires the
 * identifier and then the tagged value. Encode writes the value together with its [0] wrapper
 * first, then the identifier, then an optional SEQUENCE header. Equals and GetHashCode compare by
 * field value, and Print dumps the non-null fields.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class AnotherName : Asn1Type {

    public Asn1ObjectIdentifier type_id;
    /// <summary>
    /// Encoded as a complete element that is itself placed inside the [0] wrapper, so its own tag
    /// is kept.
    /// </summary>
    public Asn1OpenType value_;

    static AnotherName () {
    
      SetKey2(_ImplicitValues._rtkey);
   }
    public AnotherName () {
      Init ();
   }
    public AnotherName 
    (Asn1ObjectIdentifier type_id_,
     Asn1OpenType value__) {

      type_id = type_id_;
      value_ = value__;
   }
    public AnotherName 
    (int[] type_id_,
     Asn1OpenType value__) {

      type_id = new Asn1ObjectIdentifier (type_id_);
      value_ = value__;
   }
    public void Init () {

      type_id = null;
      value_ = null;
   }
    public override bool Equals (object obj) {


      if (this == obj)
         return true;

      if (!(obj is AnotherName))
         return false;
      AnotherName lObj = (AnotherName) obj;


      // A null field is equal only to a null field, and non-null fields defer to their own Equals.
      if (type_id == null) {

         if (lObj.type_id != null) return false;
      }
      else {
         if (!type_id.Equals (lObj.type_id))
            return false;
      }

      if (value_ == null) {

         if (lObj.value_ != null) return false;
      }
      else {
         if (!value_.Equals (lObj.value_))
            return false;
      }


      return true;
   }

    /// <summary>
    /// Two non-null fields with hashes a and b give 961+31*a+b, and both null gives 1.
    /// </summary>
    public override int GetHashCode() {
      int result = 1;

      if (type_id != null)
         result = 31 * result + type_id.GetHashCode ();

      if (value_ != null)
         result = 31 * result + value_.GetHashCode ();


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

      if (context_.MatchElemTag (0, 0, 6, bytesDecoded, false)) {

         type_id = new Asn1ObjectIdentifier ();
         type_id.Decode (buffer, true, bytesDecoded.mValue);
      } else throw new Asn1MissingRequiredException (buffer)
		;

      // Context-specific constructed tag [0] is required after the identifier. The open type then
      // reads the single element inside it.
      if (context_.MatchElemTag (128, 32, 0, bytesDecoded, true)) {

         value_ = new Asn1OpenType ();
         value_.Decode (buffer, true, 0);
      }
      else throw new Asn1MissingRequiredException (buffer)
		;
   }

    public override int Encode
      (Asn1BerEncodeBuffer buffer, bool explicitTagging)  {
      int encodedLength = 0;
      int len;

      // Both fields are dereferenced without checks, so both must be set before Encode.
      len = value_.Encode (buffer, true);
      // Adds the [0] header over the value's length. For example, a 5-byte value takes a 2-byte
      // short-form tag and length, which makes len 7.
      len += buffer.EncodeTagAndLength (128, 32, 0, len);
      encodedLength += len;

      // Written after the value because the buffer fills from the end, so the identifier comes
      // first in the output.
      len = type_id.Encode (buffer, true);
      encodedLength += len;

      if (explicitTagging) {
         encodedLength += buffer.EncodeTagAndLength
            (Asn1Tag.SEQUENCE, encodedLength);
      }

      return encodedLength;
   }

    public override void Print (TextWriter _out, string _varName, int _level) {

      Indent (_out, _level);
      _out.WriteLine (_varName + ja.jd.A());

      if (type_id != null) {
         type_id.Print (_out, ja.jd.f(), _level + 1);
      }

      if (value_ != null) {
         value_.Print (_out, ja.jd.G(), _level + 1);
      }

      Indent (_out, _level);
      _out.WriteLine (ja.jd.b());
   }

}
}
