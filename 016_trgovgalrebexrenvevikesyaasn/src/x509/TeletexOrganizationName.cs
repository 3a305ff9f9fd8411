/*
 * Wraps a Teletex string whose length must be 1 to 256, checking that range after BER decoding and
 * before BER encoding.
 */
using System;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
public class TeletexOrganizationName : Asn1T61String
{
    static TeletexOrganizationName()
    {
        SetKey2(_ExplicitValues._rtkey);
    }

    public TeletexOrganizationName () {}
    public TeletexOrganizationName (String value_) : base (value_) {}

    public override void Decode(
        Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
    {
        base.Decode (buffer, explicitTagging, implicitLength);
        // The check runs after the base decode, so a value outside 1 to 256 has already been read
        // from the buffer when the exception is thrown.
        if (Length < 1 || Length > 256)
        {
           throw new Asn1ConsVioException("string", Length);
        }
    }

    public override int Encode (Asn1BerEncodeBuffer buffer,
                                bool explicitTagging)
    {
        // Checked before anything is written, so nothing reaches the buffer for a value that is
        // too short or too long.
        if (Length < 1 || Length > 256)
        {
           throw new Asn1ConsVioException("string", Length);
        }

        return base.Encode(buffer, explicitTagging);
    }
}
}
