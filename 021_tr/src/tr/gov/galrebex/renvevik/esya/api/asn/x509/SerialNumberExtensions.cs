using Org.BouncyCastle.Math;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// ECertificate.getSerialNumber() hands out a BouncyCastle BigInteger; callers read its bytes
    /// with GetData() (to find the key of a certificate on a card) and its decimal ToString().
    /// </summary>
    public static class SerialNumberExtensions
    {
        /// <summary>
        /// Big-endian two's-complement bytes of the value, as in the certificate's INTEGER.
        /// </summary>
        public static byte[] GetData(this BigInteger aValue)
        {
            return aValue.ToByteArray();
        }
    }
}
