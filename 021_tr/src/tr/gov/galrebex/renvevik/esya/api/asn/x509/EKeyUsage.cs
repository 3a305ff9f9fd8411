/*
 * Decodes a key-usage extension value once into an int mask in the constructor; each query method
 * tests one BouncyCastle KeyUsage constant against that mask through has, and ToString names the
 * set bits.
 */
using System.Collections.Generic;
using Org.BouncyCastle.Asn1;
using KeyUsage = Org.BouncyCastle.Asn1.X509.KeyUsage;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// Bits of the key-usage extension (RFC 5280 4.2.1.3).
    /// </summary>
    public class EKeyUsage
    {
        // Bits in BouncyCastle's KeyUsage layout (digitalSignature = 0x80, ..., decipherOnly = 0x8000).
        private readonly int mBits;

        /// <summary>
        /// Takes the extension value (the DER of the KeyUsage BIT STRING).
        /// </summary>
        public EKeyUsage(byte[] aEncoded)
        {
            // IntValue puts the first content byte in the low eight bits, so a bit string whose
            // only data byte is 0xC0 yields mBits 0xC0, which matches DigitalSignature (0x80) and
            // NonRepudiation (0x40).
            mBits = DerBitString.GetInstance(Asn1Object.FromByteArray(aEncoded)).IntValue;
        }

        public bool isDigitalSignature() { return has(KeyUsage.DigitalSignature); }
        public bool isNonRepudiation() { return has(KeyUsage.NonRepudiation); }
        public bool isKeyEncipherment() { return has(KeyUsage.KeyEncipherment); }
        public bool isDataEncipherment() { return has(KeyUsage.DataEncipherment); }
        public bool isKeyAgreement() { return has(KeyUsage.KeyAgreement); }
        public bool isKeyCertSign() { return has(KeyUsage.KeyCertSign); }
        public bool isCRLSign() { return has(KeyUsage.CrlSign); }
        public bool isEncipherOnly() { return has(KeyUsage.EncipherOnly); }
        public bool isDecipherOnly() { return has(KeyUsage.DecipherOnly); }

        private bool has(int aUsage)
        {
            // Requires every bit of aUsage to be set; each KeyUsage constant is a single bit, so
            // this is a plain membership test.
            return (mBits & aUsage) == aUsage;
        }

        /// <summary>
        /// The set bits by their RFC 5280 names, e.g. "digitalSignature, nonRepudiation".
        /// </summary>
        public override string ToString()
        {
            List<string> names = new List<string>();
            if (isDigitalSignature()) names.Add("digitalSignature");
            if (isNonRepudiation()) names.Add("nonRepudiation");
            if (isKeyEncipherment()) names.Add("keyEncipherment");
            if (isDataEncipherment()) names.Add("dataEncipherment");
            if (isKeyAgreement()) names.Add("keyAgreement");
            if (isKeyCertSign()) names.Add("keyCertSign");
            if (isCRLSign()) names.Add("cRLSign");
            if (isEncipherOnly()) names.Add("encipherOnly");
            if (isDecipherOnly()) names.Add("decipherOnly");
            // The names always come in the fixed order above, whatever the encoding, and with no
            // bits set the result is an empty string.
            return string.Join(", ", names);
        }
    }
}
