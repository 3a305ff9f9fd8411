/*
 * A CHOICE between an e163_4_address SEQUENCE (choice id 1) and a PresentationAddress (choice id
 * 2). Decode picks the option by peeking at the next tag, and Encode switches on the stored choice
 * id. The universal SEQUENCE tag selects the e163_4_address, which carries its own SEQUENCE tag.
 * Context tag [0] selects the PresentationAddress, whose contents are implicitly tagged.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

public class ExtendedNetworkAddress : Asn1Choice {
  public const byte _E163_4_ADDRESS = 1;
  public const byte _PSAP_ADDRESS = 2;
  static ExtendedNetworkAddress() {
    Asn1Type.SetKey2(_ExplicitValues._rtkey);
  }
  public ExtendedNetworkAddress() : base() {}
  public ExtendedNetworkAddress (byte choiceId_, Asn1Type element_) : base () {
    SetElement (choiceId_, element_);
  }
  public override String  ElemName {
    get {switch (choiceID) {
      case (int) _E163_4_ADDRESS:
        return "e163_4_address";
      case (int) _PSAP_ADDRESS:
        return "psap_address";
      default:
        return "unknown";
    }}
  }
  public void Set_e163_4_address (ExtendedNetworkAddress_e163_4_address value) {
    SetElement (_E163_4_ADDRESS, value);
  }
  public void Set_psap_address (PresentationAddress value) {
    SetElement (_PSAP_ADDRESS, value);
  }
  public override void Decode (Asn1BerDecodeBuffer buffer, bool explicitTagging, 
                      int implicitLength) {
    Asn1Tag tag = new Asn1Tag();
    // Marks the position so the buffer can be rewound after peeking at the tag.
    buffer.Mark();
    int tlvlen = buffer.DecodeTagAndLength (tag);
    if (tag.Equals((short)Asn1Tag.UNIVERSAL, (short)Asn1Tag.CONSTRUCTED, 
      16)) {
      // Rewinds to the mark so the SEQUENCE decoder reads its own tag and length again, which is
      // why it is called with explicit tagging.
      buffer.Reset();
      ExtendedNetworkAddress_e163_4_address value_ = 
        new ExtendedNetworkAddress_e163_4_address();
      value_.Decode (buffer, true, tlvlen);
      SetElement ((int)_E163_4_ADDRESS, value_);
    }
    else if (tag.Equals((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 0)) {
      PresentationAddress value_ = 
        new PresentationAddress();
      // The [0] header has already been consumed here, so the PresentationAddress decodes its
      // contents implicitly using that header's length.
      value_.Decode (buffer, false, tlvlen);
      SetElement ((int)_PSAP_ADDRESS, value_);
    }
    else {
      throw new Asn1InvalidChoiceOptionException (buffer, tag);
    }
  }
  public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int encodedLength = 0;
    int totalLength;
    switch (choiceID) {
      case (int) _E163_4_ADDRESS:
        totalLength = ((ExtendedNetworkAddress_e163_4_address)GetElement()).Encode 
          (buffer, true);
        encodedLength += totalLength;

        break;
      case (int) _PSAP_ADDRESS:
        totalLength = ((PresentationAddress)GetElement()).Encode 
          (buffer, false);
        // Prepends the [0] tag around the PresentationAddress, mirroring the implicit decode. The
        // SEQUENCE option needs no extra tag because it writes its own.
        totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 0, totalLength);
        encodedLength += totalLength;

        break;
      default:
        throw new Asn1InvalidChoiceOptionException ();
    }
    return encodedLength;
  }
  public override void Print (TextWriter _out, String _varName, int _level) {
    Indent (_out, _level); _out.WriteLine( _varName + " {");
    if (element != null) {
      element.Print (_out, ElemName, _level + 1);
    }
    Indent (_out, _level); _out.WriteLine ("}");
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
