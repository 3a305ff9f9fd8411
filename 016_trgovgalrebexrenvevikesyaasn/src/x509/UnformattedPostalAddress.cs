/*
 * Models an unformatted postal address as a BER SET with two optional members. The first is a
 * printable address, read by its own type under the universal SEQUENCE tag. The second is a
 * Teletex string of length 1 to 180 under the universal TeletexString tag. Both members keep their
 * own universal tags, so Decode rewinds to the tag before handing over, and Encode lets each
 * member write its own tag. Members may arrive in either order, duplicates and other tags are
 * rejected, and an empty set decodes with both fields null.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class UnformattedPostalAddress : Asn1Type
{
    static UnformattedPostalAddress()
    {
        SetKey2(_ExplicitValues._rtkey);
    }

    /**
     * Default constructor
     */
    public UnformattedPostalAddress() {
        Init();
    }

    public UnformattedPostalAddress(UnformattedPostalAddress_printable_address printable_address_, Asn1T61String teletex_string_) {
        printable_address = printable_address_;
        teletex_string = teletex_string_;
    }

    /// <summary>
    /// Wraps the text in a new Teletex string, so teletex_string is present after this constructor.
    /// </summary>
    public UnformattedPostalAddress(UnformattedPostalAddress_printable_address printable_address_, String teletex_string_) {
        printable_address = printable_address_;
        teletex_string = new Asn1T61String(teletex_string_);
    }

    // Default initialization method.
    public void Init()
    {
        // Decode calls this first, so the duplicate checks start from null and no earlier values
        // remain.
        printable_address = null;
        teletex_string = null;
    }

    public override bool Equals (Object obj)
    {
        if (this == obj)
            return true;
        if (!(obj is UnformattedPostalAddress))
            return false;

        UnformattedPostalAddress other = (UnformattedPostalAddress)obj;
        // Two nulls match and a null against a value does not; otherwise the field's own Equals
        // decides.
        if (printable_address == null) {
            if (other.printable_address != null)
                return false;
        } else if (!printable_address.Equals (other.printable_address))
            return false;
        if (teletex_string == null) {
            if (other.teletex_string != null)
                return false;
        } else if (!teletex_string.Equals (other.teletex_string))
            return false;
        return true;
    }

    public override int GetHashCode () {
        // Absent fields are skipped. With both present, hashes p and t give 31*(31+p)+t.
        int _result = 1;
        if (printable_address != null) {
                    _result = 31 * _result + printable_address.GetHashCode ();
        }
        if (teletex_string != null) {
                    _result = 31 * _result + teletex_string.GetHashCode ();
        }
        return _result;
    }

    public override void Decode (
            Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        int len = explicitTagging ?
            MatchTag (buffer, Asn1Tag.SET) : implicitLength;

        Init ();
        Asn1BerDecodeContext _setCtxt = new Asn1BerDecodeContext (buffer, len);
        Asn1Tag lastTag = new Asn1Tag ();
        while (!_setCtxt.Expired ()) {
            // Marks the position before the tag so that Reset can return to it once the member is
            // identified.
            buffer.Mark ();
            int _len = buffer.DecodeTagAndLength (lastTag);
            // Universal constructed tag 16 (SEQUENCE) selects printable_address.
            if (lastTag.Equals ((short)0x00, (short)0x0020, 0x10)) {
                if (printable_address == null) {
                    // Rewinds so that the member's Decode, called with explicit tagging, reads the
                    // same tag again itself.
                    buffer.Reset ();
                    printable_address = new UnformattedPostalAddress_printable_address ();
                    printable_address.Decode (buffer, true, _len);
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else if (lastTag.Equals ((short)0x00, (short)0x0000, 0x14)) {
                // Universal primitive tag 20 (TeletexString) selects teletex_string, again
                // rewinding so that the string reads its own tag.
                if (teletex_string == null) {
                    buffer.Reset ();
                    teletex_string = new Asn1T61String ();
                    teletex_string.Decode (buffer, true, _len);
                    // The length is checked after decoding, so a string longer than 180 has
                    // already been consumed when the exception is thrown.
                    if (teletex_string.Length < 1 || teletex_string.Length > 180)
                    {
                       throw new Asn1ConsVioException
                           ("UnformattedPostalAddress::teletex_string.string",
                            teletex_string.Length);
                    }
                }
                else
                    throw new Asn1SetDuplicateException (buffer, lastTag);
            }
            else throw new Asn1NotInSetException (buffer, lastTag);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
     int totalLen = 0;
     int encodedLen;
     // teletex_string is written first because the buffer fills from the end, so printable_address
     // comes before it in the output.
     if (teletex_string != null) {
        if (teletex_string.Length < 1 || teletex_string.Length > 180)
        {
           throw new Asn1ConsVioException
               ("UnformattedPostalAddress::teletex_string.string",
                teletex_string.Length);
        }
        // Encoded with explicit tagging so that the string writes its own universal tag, and no
        // extra tag is added here.
        encodedLen = teletex_string.Encode (buffer, true);
        totalLen += encodedLen;
     }

     if (printable_address != null) {
        encodedLen = printable_address.Encode (buffer, true);
        totalLen += encodedLen;
     }

        // The SET header is written after both members so that it precedes them in the output.
        if (explicitTagging) {
            totalLen += buffer.EncodeTagAndLength (Asn1Tag.SET, totalLen);
        }
        return totalLen;
    }

    public override void Print (TextWriter _out, String _varName, int _level)
    {
        // Prints a braced block with each present field one level deeper, leaving absent fields
        // out.
        Indent (_out, _level);
        _out.WriteLine (_varName + ": {");
        if (printable_address != null) {
                     printable_address.Print (_out, "printable_address", _level + 1);
        }
        if (teletex_string != null) {
                     teletex_string.Print (_out, "teletex_string", _level + 1);
        }
        Indent (_out, _level);
        _out.WriteLine ("}");
    }

    public UnformattedPostalAddress_printable_address printable_address;
    public Asn1T61String teletex_string;
}
}
