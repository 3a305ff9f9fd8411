/*
 * Maps an ASN.1 SEQUENCE of an object identifier followed by a general name onto two public
 * fields, and converts it to and from BER. Decode reads the sequence header, resets both fields,
 * then reads the identifier and the name in that order. Both elements are required, and a missing
 * or unexpected element raises Asn1MissingRequiredException. Encode writes the same two fields in
 * reverse order and can add the SEQUENCE header. Equals and GetHashCode compare instances by field
 * value, and Print writes an indented nested dump.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class AccessDescription : Asn1Type {

    /// <summary>
    /// Required first element, read only when the next tag is universal primitive 6, the BER OBJECT
    /// IDENTIFIER tag.
    /// </summary>
    public Asn1ObjectIdentifier accessMethod;
    public GeneralName accessLocation;

    static AccessDescription () {
    
      SetKey2(_ImplicitValues._rtkey);
    }
    public AccessDescription () {
      Init ();
   }
    public AccessDescription 
    (Asn1ObjectIdentifier accessMethod_,
     GeneralName accessLocation_) {

      accessMethod = accessMethod_;
      accessLocation = accessLocation_;
   }
    /// <summary>
    /// Builds the identifier from an array of integer arcs instead of taking a ready-made object.
    /// </summary>
    public AccessDescription 
    (int[] accessMethod_,
     GeneralName accessLocation_) {

      accessMethod = new Asn1ObjectIdentifier (accessMethod_);
      accessLocation = accessLocation_;
   }
    public void Init () {

      accessMethod = null;
      accessLocation = null;
   }
    /// <summary>
    /// A null field equals only a null field, and non-null fields are compared with their own
    /// Equals.
    /// </summary>
    public override bool Equals (object obj) {


      if (this == obj)
         return true;

      if (!(obj is AccessDescription))
         return false;
      AccessDescription lObj = (AccessDescription) obj;


      if (accessMethod == null) {

         if (lObj.accessMethod != null) return false;
      }
      else {
         if (!accessMethod.Equals (lObj.accessMethod))
            return false;
      }

      if (accessLocation == null) {

         if (lObj.accessLocation != null) return false;
      }
      else {
         if (!accessLocation.Equals (lObj.accessLocation))
            return false;
      }


      return true;
   }

    /// <summary>
    /// With field hashes h1 and h2 the result is 31*(31+h1)+h2 = 961+31*h1+h2. A null field is
    /// skipped, so two null fields give 1, and overflow wraps in the default unchecked context.
    /// </summary>
    public override int GetHashCode() {
      int result = 1;

      if (accessMethod != null)
         result = 31 * result + accessMethod.GetHashCode ();

      if (accessLocation != null)
         result = 31 * result + accessLocation.GetHashCode ();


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

      // On a match, bytesDecoded receives the element's content length, which is then passed to
      // the identifier's Decode.
      if (context_.MatchElemTag (0, 0, 6, bytesDecoded, false)) {

         accessMethod = new Asn1ObjectIdentifier ();
         accessMethod.Decode (buffer, true, bytesDecoded.mValue);
      } else throw new Asn1MissingRequiredException (buffer)
		;

      // The name is required, so reaching the end of the sequence right after the identifier also
      // throws.
      if (!context_.Expired ()) {
	 Asn1Tag tmpTag = buffer.PeekTag ();

	// Only context-specific tags [0] to [8] are accepted: [0], [3], [4] and [5] in constructed
	// form, the rest in primitive form.
	if (tmpTag.Equals (128, 32, 0) || tmpTag.Equals (128, 0, 1) || tmpTag.Equals
			(128, 0, 2) || tmpTag.Equals (128, 32, 3) || tmpTag.Equals
			(128, 32, 4) || tmpTag.Equals (128, 32, 5) || tmpTag.Equals
			(128, 0, 6) || tmpTag.Equals (128, 0, 7) || tmpTag.Equals (128,
			0, 8)) {

         accessLocation = new GeneralName ();
         accessLocation.Decode (buffer, true, bytesDecoded.mValue);
      }
      else throw new Asn1MissingRequiredException (buffer)
		;
      }
      else throw new Asn1MissingRequiredException (buffer)
		;
   }

    public override int Encode
      (Asn1BerEncodeBuffer buffer, bool explicitTagging)  {
      int encodedLength = 0;
      int len;

      // The encode buffer fills from the end, so the last field is written first and the SEQUENCE
      // tag and length, built from the running total, land in front. Both fields must be non-null
      // here.
      len = accessLocation.Encode (buffer, true);
      encodedLength += len;

      len = accessMethod.Encode (buffer, true);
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

      if (accessMethod != null) {
         accessMethod.Print (_out, ja.jd.a(), _level + 1);
      }

      if (accessLocation != null) {
         accessLocation.Print (_out, ja.jd.B(), _level + 1);
      }

      Indent (_out, _level);
      _out.WriteLine (ja.jd.b());
   }

}
}
