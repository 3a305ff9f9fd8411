/*
 * Narrows an ASN.1 INTEGER to the single value 1 and enforces it when decoding and when encoding.
 */
using System;
using System.Numerics;
using System.Runtime.CompilerServices;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.pkcs10;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8
{
    // Type definition for INTEGER
    public class ECPrivateKey_version : Asn1Integer
    {
        /// <summary>
        /// Named value for 1, the only value that Decode and Encode accept.
        /// </summary>
        public const int ecPrivkeyVer1 = 1;
        
        static ECPrivateKey_version()
        {
            Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
        }
        
        public ECPrivateKey_version()
        : 
                base()
        {
        }
        
        public ECPrivateKey_version(long value_)
        : 
                base(value_)
        {
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            base.Decode(buffer, explicitTagging, implicitLength);
            // Checked after the base decode has read the value, so input holding 0 or 2 throws
            // Asn1ConsVioException.
            if ((mValue != 1))
            {
                throw new Asn1ConsVioException("1", mValue);
            }
        }
        
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            // Checked before anything is written, so a value other than 1 throws without this call
            // adding bytes to the buffer.
            if ((mValue != 1))
            {
                throw new Asn1ConsVioException("1", mValue);
            }
            return base.Encode(buffer, explicitTagging);
        }
    }
}
