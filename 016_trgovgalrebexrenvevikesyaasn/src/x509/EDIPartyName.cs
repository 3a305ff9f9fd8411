/*
 * Holds an EDI party name as two DirectoryString fields and converts it to and from BER: an
 * optional nameAssigner under context tag [0] and a required partyName under context tag [1].
 * Decode reads [0] and then [1], either from a SEQUENCE or from a length the caller supplies.
 * Encode writes the fields in the reverse order because the buffer is filled from the end. Equals,
 * GetHashCode and Print compare, hash and dump the two fields. Init clears both fields and runs at
 * the start of each decode, so nothing from an earlier decode survives.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509 {
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

public class EDIPartyName : Asn1Type {

  public DirectoryString nameAssigner;
  public DirectoryString partyName;
  static EDIPartyName() {
    Asn1Type.SetKey2(_ImplicitValues._rtkey);
  }
  public EDIPartyName() {
    Init();
  }
  public EDIPartyName(DirectoryString nameAssigner_, DirectoryString partyName_) {
    nameAssigner = nameAssigner_;
    partyName = partyName_;
  }
  public EDIPartyName(DirectoryString partyName_) {
    partyName = partyName_;
  }
  public void Init() {
    nameAssigner = null;
    partyName = null;
  }
  public override bool Equals(Object obj) {
    if (this == obj)
        return true;
    if (!(obj is EDIPartyName))
      return false;
    EDIPartyName other = (EDIPartyName)obj;
    if (nameAssigner == null) {
        if (other.nameAssigner != null)
            return false;
    } else if (!nameAssigner.Equals(other.nameAssigner))
        return false;
    if (partyName == null) {
        if (other.partyName != null)
            return false;
    } else if (!partyName.Equals(other.partyName))
        return false;
    return true;
  }
  public override int GetHashCode() {
    int result = 1;
    if (nameAssigner != null)
        result = 31 * result + nameAssigner.GetHashCode();
    if (partyName != null)
        result = 31 * result + partyName.GetHashCode();
    return result;
  }
  public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, 
                     int implicitLength) {
    // With explicit tagging, the outer SEQUENCE tag is matched here and its length is used.
    // Otherwise the caller has already read the tag and passes the length in.
    int tlvlen = (explicitTagging) ? MatchTag (buffer, Asn1Tag.SEQUENCE) : 
        implicitLength;
    Init();
    Asn1BerDecodeContext context = 
      new Asn1BerDecodeContext (buffer, tlvlen);
    IntHolder lenHolder = new IntHolder();
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 0, lenHolder, true)) {
      int start = buffer.ByteCount;
      nameAssigner = new DirectoryString();
      nameAssigner.Decode (buffer, false, lenHolder.mValue);
      // Compares the bytes read by the inner decode with the length in the [0] header. For
      // example, a header length of 12 with 11 bytes read throws. The check is skipped when that
      // length is -9999.
      if ((buffer.ByteCount - start != lenHolder.mValue)
      && (lenHolder.mValue != -9999)) {
        throw new Asn1InvalidLengthException ();
      }
    }
    if (context.MatchElemTag ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 1, lenHolder, true)) {
      int start = buffer.ByteCount;
      partyName = new DirectoryString();
      partyName.Decode (buffer, false, lenHolder.mValue);
      if ((buffer.ByteCount - start != lenHolder.mValue)
      && (lenHolder.mValue != -9999)) {
        throw new Asn1InvalidLengthException ();
      }
    }
    else {
      // The [1] partyName element is required, so the decode fails when it is absent.
      throw new Asn1MissingRequiredException (buffer);
    }
  }
  public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging) {
    int encodedLength = 0;
    int totalLength;
    // partyName is written first although it comes last on the wire, because the buffer grows
    // backwards. Each tag and length is then prepended around the bytes just written.
    totalLength = partyName.Encode(buffer, false);
    totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 1, totalLength);
    encodedLength += totalLength;
    if (nameAssigner != null) {
      totalLength = nameAssigner.Encode(buffer, false);
      totalLength += buffer.EncodeTagAndLength ((short)Asn1Tag.CONTEXT, (short)Asn1Tag.CONSTRUCTED, 0, totalLength);
      encodedLength += totalLength;
    }
    if (explicitTagging) {
      encodedLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, 
        encodedLength);
    }
    return encodedLength;
  }
  public override void Print(TextWriter _out, string _varName, int _level) {
    Indent (_out, _level); _out.WriteLine( _varName + " {");
    if (nameAssigner != null) {
      nameAssigner.Print (_out, "nameAssigner", _level + 1);
    }
    if (partyName != null) {
      partyName.Print (_out, "partyName", _level + 1);
    }
    Indent (_out, _level); _out.WriteLine ("}");
  }
}
} //namespace tr.gov.galrebex.renvevik.esya.asn.x509
