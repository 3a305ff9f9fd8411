/*
 * Holds one of two string alternatives, numeric or printable, each limited to 16 characters.
 * Decode reads the tag of the inner string to choose the alternative and keeps it with SetElement.
 * Encode checks the same length limit before writing, and it throws if no alternative has been
 * set. When explicitTagging is true, the whole choice is wrapped in an application-class
 * constructed tag 2.
 */
using System;
using System.IO;
using System.Numerics;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
public class AdministrationDomainName : Asn1Choice {

    /// <summary>
    /// Application class (64), constructed (32), number 2. It is matched or written only when
    /// explicitTagging is true.
    /// </summary>
    public static readonly Asn1Tag _TAG;

    /// <summary>
    /// These ids are the values passed to SetElement, and ElemName and Encode switch on them. A
    /// choiceID that equals neither goes to the default branches.
    /// </summary>
    public const byte _NUMERIC = 1;
    public const byte _PRINTABLE = 2;

    static AdministrationDomainName () {

      _TAG = new Asn1Tag (64, 32, 2);

      SetKey2(_ExplicitValues._rtkey);
   }
    public AdministrationDomainName () {}

    public AdministrationDomainName (byte choiceId_, Asn1Type element_) {

      SetElement (choiceId_, element_);
   }

    public override string ElemName{
      get {
	switch (choiceID) {
         case _NUMERIC: return ja.jd.C(); 
         case _PRINTABLE: return ja.jd.c(); 
         default: return ja.jd.D(); 
        }
      }
   }

    public void Set_numeric  (Asn1NumericString value) {
      SetElement (1, value);
   }
    public void Set_printable  (Asn1PrintableString value) {
      SetElement (2, value);
   }

    public override void Decode
      (Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength) {

      if(explicitTagging){
        MatchTag(buffer, _TAG);
      }

      // Mark, then Reset after the tag is read, rewinds the buffer so that the chosen string type
      // decodes its own tag again with explicitTagging true.
      Asn1Tag tag = new Asn1Tag ();
      buffer.Mark ();
      int len = buffer.DecodeTagAndLength (tag);

      // Universal tag 18 is the BER NumericString tag, and tag 19 below is PrintableString.
      if (tag.Equals (0, 0, 18)) {

         buffer.Reset ();
         Asn1NumericString value = new Asn1NumericString ();
         value.Decode (buffer, true, len);
         // Strings of 0 to 16 characters are allowed. For example, a 17-character value throws
         // Asn1ConsVioException after it has been fully decoded.
         if (value.Length < 0 || value.Length > 16) {
            throw new Asn1ConsVioException(ja.jd.d(), value.Length);
         }
         SetElement (1, value);
      }
      else if (tag.Equals (0, 0, 19)) {

         buffer.Reset ();
         Asn1PrintableString value = new Asn1PrintableString ();
         value.Decode (buffer, true, len);
         if (value.Length < 0 || value.Length > 16) {
            throw new Asn1ConsVioException(ja.jd.E(), value.Length);
         }
         SetElement (2, value);
      }
      else throw new Asn1InvalidChoiceOptionException (buffer, tag);
   }

    public override int Encode
      (Asn1BerEncodeBuffer buffer, bool explicitTagging) {

      int encodedLength = 0;
      int len;

      // The element is cast by choiceID, so the stored element must match the id given to
      // SetElement.
      switch (choiceID) {

         case _NUMERIC:
            Asn1NumericString valueNumeric = (Asn1NumericString)GetElement ();
            if (valueNumeric.Length < 0 || valueNumeric.Length > 16) {
               throw new Asn1ConsVioException(ja.jd.d(), valueNumeric.Length);
            }
            len = valueNumeric.Encode (buffer, true);
            encodedLength += len;
            break;

         case _PRINTABLE:
            Asn1PrintableString valuePrintable = (Asn1PrintableString)GetElement ();
            if (valuePrintable.Length < 0 || valuePrintable.Length > 16) {
               throw new Asn1ConsVioException(ja.jd.E(), valuePrintable.Length);
            }
            len = valuePrintable.Encode (buffer, true);
            encodedLength += len;
            break;

         default:
            // A choice with no alternative set ends up here.
            throw new Asn1InvalidChoiceOptionException ();
      }

      if (explicitTagging) {
         encodedLength += buffer.EncodeTagAndLength (_TAG, encodedLength);
      }

      return encodedLength;
   }


    public override void Print (TextWriter _out, string _varName, int _level) {

      Indent (_out, _level);
      _out.WriteLine (_varName + ja.jd.A());

      if (element != null) {
         element.Print (_out, ElemName, _level + 1);
      }

      Indent (_out, _level);
      _out.WriteLine (ja.jd.b());
   }
}
}
