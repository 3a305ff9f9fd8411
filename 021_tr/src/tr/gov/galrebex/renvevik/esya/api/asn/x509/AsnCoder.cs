using System.Collections.Generic;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using BC = Org.BouncyCastle.Asn1;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// Moves values between the generated ASN.1 classes (016) and DER: decodes into a generated
    /// object, encodes one back, and reads small values (object identifiers, integers, strings,
    /// octet strings) from their DER with BouncyCastle.
    /// </summary>
    internal static class AsnCoder
    {
        internal static T decode<T>(T aObject, byte[] aEncoded) where T : Asn1Type
        {
            aObject.Decode(new Asn1BerDecodeBuffer(aEncoded), true, 0);
            return aObject;
        }

        internal static byte[] encode(Asn1Type aObject)
        {
            Asn1DerEncodeBuffer buffer = new Asn1DerEncodeBuffer();
            aObject.Encode(buffer, true);
            return buffer.MsgCopy;
        }

        internal static BC.Asn1Object toBC(Asn1Type aObject)
        {
            return BC.Asn1Object.FromByteArray(encode(aObject));
        }

        /// <summary>
        /// Dotted form of an object identifier, for example "2.5.4.3".
        /// </summary>
        internal static string oid(Asn1ObjectIdentifier aOid)
        {
            return BC.DerObjectIdentifier.GetInstance(toBC(aOid)).Id;
        }

        internal static byte[] octets(Asn1OctetString aOctets)
        {
            return BC.Asn1OctetString.GetInstance(toBC(aOctets)).GetOctets();
        }

        /// <summary>
        /// Text of a string value (DirectoryString, IA5String and the like); other values come
        /// back as the "#hex" of their DER.
        /// </summary>
        internal static string text(byte[] aEncoded)
        {
            BC.Asn1Object obj = BC.Asn1Object.FromByteArray(aEncoded);
            BC.IAsn1String str = obj as BC.IAsn1String;
            if (str != null)
                return str.GetString();
            return "#" + Org.BouncyCastle.Utilities.Encoders.Hex.ToHexString(aEncoded);
        }
    }
}
