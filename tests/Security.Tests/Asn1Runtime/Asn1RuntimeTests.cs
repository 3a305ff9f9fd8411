/*
 * Exercises the ASN.1 runtime under the generated classes with input made by BouncyCastle. It
 * covers re-encoding an OCSP request, sorting SET OF members, indefinite-length BER, truncated
 * input and two-digit UTCTime years. One EC key and a self-signed certificate with a multi-valued
 * RDN are built once as static fields. Decoding uses explicit tags into an object the caller
 * supplies, and encoding uses a DER buffer.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;
using BC = Org.BouncyCastle.Asn1;
using asn = tr.gov.galrebex.renvevik.esya.asn;

namespace Security.Tests.Asn1Runtime
{
    /// <summary>The ASN.1 runtime stand-in (stubs/Asn1Runtime), driven through 016's generated classes.</summary>
    public class Asn1RuntimeTests
    {
        private static readonly AsymmetricCipherKeyPair Key = MakeKey();
        // A multi-valued RDN (a DER-sorted SET OF) and UTCTime years on both sides of 2000.
        private static readonly X509Name Dn = new X509Name("C=TR,O=Test Org,OU=Unit+CN=Multi,CN=Tëst");
        /// <summary>
        /// Declared after Key and Dn because static fields initialise in textual order and MakeCert
        /// reads both.
        /// </summary>
        private static readonly X509Certificate Cert = MakeCert();

        private static AsymmetricCipherKeyPair MakeKey()
        {
            ECKeyPairGenerator g = new ECKeyPairGenerator();
            // Strength 256 lets the generator pick its default 256-bit curve.
            g.Init(new KeyGenerationParameters(new SecureRandom(), 256));
            return g.GenerateKeyPair();
        }

        private static X509Certificate MakeCert()
        {
            X509V3CertificateGenerator g = new X509V3CertificateGenerator();
            // A 30-digit serial, well beyond 64 bits.
            g.SetSerialNumber(new Org.BouncyCastle.Math.BigInteger("123456789012345678901234567890"));
            g.SetIssuerDN(Dn);
            g.SetSubjectDN(Dn);
            // Both dates lie within UTCTime's two-digit range, on opposite sides of the century
            // change.
            g.SetNotBefore(new DateTime(1999, 12, 31, 23, 0, 0, DateTimeKind.Utc));
            g.SetNotAfter(new DateTime(2049, 1, 1, 0, 0, 0, DateTimeKind.Utc));
            g.SetPublicKey(Key.Public);
            return g.Generate(new Asn1SignatureFactory("SHA256WithECDSA", Key.Private));
        }

        /// <summary>
        /// Decodes into the object the caller passes, with explicit tagging, and returns it so the
        /// calls can be chained.
        /// </summary>
        private static T Decode<T>(T value, byte[] encoded) where T : Asn1Type
        {
            value.Decode(new Asn1BerDecodeBuffer(encoded), true, 0);
            return value;
        }

        private static byte[] Encode(Asn1Type value)
        {
            Asn1DerEncodeBuffer buffer = new Asn1DerEncodeBuffer();
            value.Encode(buffer, true);
            return buffer.MsgCopy;
        }

        [Fact]
        public void OcspRequestFromBouncyCastleReencodesToSameBytes()
        {
            OcspReqGenerator g = new OcspReqGenerator();
            // The certificate is its own issuer, so the CertID hashes its own name and key.
            g.AddRequest(new CertificateID(CertificateID.HashSha1, Cert, Cert.SerialNumber));
            byte[] der = g.Generate().GetEncoded();
            // BouncyCastle writes DER, so equality shows that decoding kept every field and the
            // DER buffer rewrote them identically.
            Assert.Equal(der, Encode(Decode(new asn.ocsp.OCSPRequest(), der)));
        }

        [Fact]
        public void SetOfIsSortedWhenEncoded()
        {
            byte[] der = Dn.GetEncoded();
            asn.x509.Name name = Decode(new asn.x509.Name(), der);
            // Index 2 follows C and O, so it is the multi-valued OU plus CN RDN.
            asn.x509.RelativeDistinguishedName rdn = ((asn.x509.RDNSequence)name.GetElement()).elements[2];
            Assert.Equal(2, rdn.elements.Length);
            // With its two members reversed, the set must still encode in DER sorted order and
            // give back the original bytes.
            Array.Reverse(rdn.elements);
            Assert.Equal(der, Encode(name));
        }

        [Fact]
        public void IndefiniteLengthBerDecodes()
        {
            // Streamed CMS: indefinite lengths throughout and the content as a constructed OCTET STRING.
            CmsSignedDataStreamGenerator g = new CmsSignedDataStreamGenerator();
            g.AddSigner(Key.Private, Cert, CmsSignedGenerator.DigestSha256);
            g.AddCertificate(Cert);
            MemoryStream ms = new MemoryStream();
            using (Stream s = g.Open(ms, true))
                s.Write(new byte[3000], 0, 3000);
            byte[] ber = ms.ToArray();

            Asn1BerDecodeBuffer buffer = new Asn1BerDecodeBuffer(ber);
            asn.cms.ContentInfo ci = new asn.cms.ContentInfo();
            ci.Decode(buffer, true, 0);
            // ByteCount equal to the input length shows the decoder consumed every byte, including
            // the end-of-contents markers.
            Assert.Equal(ber.Length, buffer.ByteCount);
            // content is an open type; its raw bytes are decoded again as SignedData.
            asn.cms.SignedData sd = Decode(new asn.cms.SignedData(), ci.content.mValue);
            // The pieces of the constructed OCTET STRING are joined into one value of 3000 bytes.
            Assert.Equal(3000, sd.encapContentInfo.eContent.Length);
            // Re-encoding produces DER, not the original BER, so it is compared with
            // BouncyCastle's DER form of the same content.
            Assert.Equal(BC.Asn1Object.FromByteArray(ci.content.mValue).GetDerEncoded(), Encode(sd));
        }

        [Fact]
        public void TruncatedInputThrows()
        {
            byte[] der = Cert.GetEncoded();
            // With 10 bytes cut off, the outer length claims more bytes than remain.
            Array.Resize(ref der, der.Length - 10);
            Assert.ThrowsAny<Asn1Exception>(() => Decode(new asn.x509.Certificate(), der));
        }

        [Fact]
        public void UtcTimeYearsReadThroughUtilTime()
        {
            asn.x509.Validity v = Decode(new asn.x509.Certificate(), Cert.GetEncoded()).tbsCertificate.validity;
            // Two-digit year 99 must read in the 1900s and 49 in the 2000s, by the RFC 5280
            // UTCTime rule. DateTime equality ignores Kind, so the unspecified expected values
            // still match.
            Assert.Equal(new DateTime(1999, 12, 31, 23, 0, 0), asn.util.UtilTime.timeToDate(v.notBefore).Value.ToUniversalTime());
            Assert.Equal(new DateTime(2049, 1, 1), asn.util.UtilTime.timeToDate(v.notAfter).Value.ToUniversalTime());
            // read again (a certificate's dates are read each time they are asked for): the same century
            Assert.Equal(new DateTime(1999, 12, 31, 23, 0, 0), asn.util.UtilTime.timeToDate(v.notBefore).Value.ToUniversalTime());
        }
    }
}
