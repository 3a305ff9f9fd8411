/*
 * Maps a SEQUENCE of a required object identifier and optional open-type parameters, and reads and
 * writes it as BER. Decode resets both fields, requires the identifier first, and treats any
 * remaining content as the parameters. Encode writes the parameters only when they are non-null,
 * then the identifier, then an optional SEQUENCE header. Equals and GetHashCode compare by field
 * value, and Print skips null fields.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class AlgorithmIdentifier : Asn1Type {

    public Asn1ObjectIdentifier algorithm;
    /// <summary>
    /// Optional element. A null value means it was absent when decoding and is left out when
    /// encoding.
    /// </summary>
    public Asn1OpenType parameters;

    static AlgorithmIdentifier () {
    
      SetKey2(_ExplicitValues._rtkey);
   }
    public AlgorithmIdentifier () {
      Init ();
   }
    public AlgorithmIdentifier 
    (Asn1ObjectIdentifier algorithm_,
     Asn1OpenType parameters_) {

      algorithm = algorithm_;
      parameters = parameters_;
   }
    /// <summary>
    /// Leaves parameters at its default null, so the encoded sequence holds only the identifier.
    /// </summary>
    public AlgorithmIdentifier 
    (Asn1ObjectIdentifier algorithm_) {

      algorithm = algorithm_;
   }
    public AlgorithmIdentifier 
    (int[] algorithm_,
     Asn1OpenType parameters_) {

      algorithm = new Asn1ObjectIdentifier (algorithm_);
      parameters = parameters_;
   }
    public AlgorithmIdentifier 
    (int[] algorithm_) {

      algorithm = new Asn1ObjectIdentifier (algorithm_);
   }
    public void Init () {

      algorithm = null;
      parameters = null;
   }
    public override bool Equals (object obj) {


      if (this == obj)
         return true;

      if (!(obj is AlgorithmIdentifier))
         return false;
      AlgorithmIdentifier lObj = (AlgorithmIdentifier) obj;


      // A null field matches only a null field, and otherwise the fields' own Equals decides.
      if (algorithm == null) {

         if (lObj.algorithm != null) return false;
      }
      else {
         if (!algorithm.Equals (lObj.algorithm))
            return false;
      }

      if (parameters == null) {

         if (lObj.parameters != null) return false;
      }
      else {
         if (!parameters.Equals (lObj.parameters))
            return false;
      }


      return true;
   }

    /// <summary>
    /// For example, with only the algorithm set and its hash 7, the result is 31*1+7 = 38, because
    /// a null parameters field adds nothing.
    /// </summary>
    public override int GetHashCode() {
      int result = 1;

      if (algorithm != null)
         result = 31 * result + algorithm.GetHashCode ();

      if (parameters != null)
         result = 31 * result + parameters.GetHashCode ();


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

      // Universal primitive tag 6 is the BER OBJECT IDENTIFIER tag. Without it the sequence is
      // rejected.
      if (context_.MatchElemTag (0, 0, 6, bytesDecoded, false)) {

         algorithm = new Asn1ObjectIdentifier ();
         algorithm.Decode (buffer, true, bytesDecoded.mValue);
      } else throw new Asn1MissingRequiredException (buffer)
		;

      // Any element that follows is taken as the parameters, whatever its tag. The open type reads
      // one complete element, tag included, so the length argument 0 is passed.
      if (!context_.Expired ()) {
        parameters = new Asn1OpenType ();
       parameters.Decode (buffer, true, 0);
      }
   }

    public override int Encode
      (Asn1BerEncodeBuffer buffer, bool explicitTagging)  {
      int encodedLength = 0;
      int len;

      // Written before the algorithm because the buffer fills from the end. The parameters
      // therefore follow the identifier in the output.
      if (parameters != null) {
         len = parameters.Encode (buffer, true);
         encodedLength += len;
      }

      // Always written, so algorithm must be non-null before Encode.
      len = algorithm.Encode (buffer, true);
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

      if (algorithm != null) {
         algorithm.Print (_out, ja.jd.e(), _level + 1);
      }

      if (parameters != null) {
         parameters.Print (_out, ja.jd.F(), _level + 1);
      }

      Indent (_out, _level);
      _out.WriteLine (ja.jd.b());
   }

}
}
