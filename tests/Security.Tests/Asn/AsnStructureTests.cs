/*
 * Decodes the AsnSamples structures with the generated ASN.1 classes and checks their fields
 * against what BouncyCastle put in. Most values are compared as DER bytes, so the encodings from
 * the two libraries must agree exactly. Each structure test ends by encoding the decoded object
 * again and asserting it equals the input byte for byte. The helpers decode with explicit tags,
 * encode, unwrap an OCTET STRING and turn a Time into UTC.
 */
using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Cms;
using tr.gov.galrebex.renvevik.esya.asn.cms;
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using tr.gov.galrebex.renvevik.esya.asn.util;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using Xunit;
using BcGeneralName = Org.BouncyCastle.Asn1.X509.GeneralName;
using Time = tr.gov.galrebex.renvevik.esya.asn.x509.Time;
using Asn1Exception = Com.Objsys.Asn1.Runtime.Asn1Exception;

namespace Security.Tests.Asn
{
    /// <summary>
    /// Structures made by BouncyCastle decode through 016's generated classes, give back their fields
    /// and encode again to the same bytes.
    /// </summary>
    public class AsnStructureTests
    {
        private static readonly AsnSamples S = AsnSamples.Instance;

        /// <summary>
        /// Creates an empty value and decodes with explicit tagging, so the buffer reads the outer
        /// tag and length itself.
        /// </summary>
        private static T Decode<T>(byte[] der) where T : Asn1Type, new()
        {
            T value = new T();
            value.Decode(new Asn1BerDecodeBuffer(der), true, 0);
            return value;
        }

        private static byte[] Der(Asn1Type value)
        {
            // Every test compares this output with DER input, so a pass means the BER buffer wrote
            // the DER form.
            Asn1BerEncodeBuffer buffer = new Asn1BerEncodeBuffer();
            value.Encode(buffer, true);
            return buffer.MsgCopy;
        }

        private static byte[] Octets(Asn1Type octetString)
        {
            // The value's own DER is parsed back with BouncyCastle only to strip the OCTET STRING
            // tag and length.
            return Org.BouncyCastle.Asn1.Asn1OctetString.GetInstance(Der(octetString)).GetOctets();
        }

        private static DateTime Utc(Time time)
        {
            // The converted date is nullable and may be local, so it is made UTC before comparing.
            return UtilTime.timeToDate(time).Value.ToUniversalTime();
        }

        [Fact]
        public void Certificate_GivesBackItsFieldsAndEncodesToTheSameBytes()
        {
            byte[] der = S.EeCert.GetEncoded();
            Certificate cert = Decode<Certificate>(der);
            TBSCertificate tbs = cert.tbsCertificate;

            // Comparing INTEGER encodings, not numbers, also checks the minimal two's-complement
            // form of the large serial.
            Assert.Equal(new DerInteger(S.EeSerial).GetEncoded(), Der(tbs.serialNumber));
            Assert.Equal(S.EeCert.SubjectDN.GetEncoded(), Der(tbs.subject));
            Assert.Equal(S.CaCert.SubjectDN.GetEncoded(), Der(tbs.issuer));
            // notBefore is a UTCTime and notAfter (2051) a GeneralizedTime.
            Assert.Equal(Time._UTCTIME, tbs.validity.notBefore.ChoiceID);
            Assert.Equal(Time._GENERALTIME, tbs.validity.notAfter.ChoiceID);
            Assert.Equal(S.NotBefore, Utc(tbs.validity.notBefore));
            Assert.Equal(S.NotAfter, Utc(tbs.validity.notAfter));

            // Two extensions, in generator order: key usage, then subject alternative name.
            Assert.Equal(2, tbs.extensions.elements.Length);
            Extension keyUsage = tbs.extensions.elements[0];
            Assert.True(new Asn1ObjectIdentifier(_ImplicitValues.id_ce_keyUsage).Equals(keyUsage.extnID));
            Assert.True(keyUsage.critical.Equals(true));
            Extension san = tbs.extensions.elements[1];
            Assert.True(new Asn1ObjectIdentifier(_ImplicitValues.id_ce_subjectAltName).Equals(san.extnID));
            // extnValue is an OCTET STRING holding the DER of GeneralNames, so it is unwrapped and
            // decoded a second time.
            GeneralNames names = Decode<GeneralNames>(Octets(san.extnValue));
            Assert.Equal(GeneralName._RFC822NAME, names.elements[0].ChoiceID);
            Assert.Equal(new BcGeneralName(BcGeneralName.Rfc822Name, "signer@example.org").GetEncoded(), Der(names.elements[0]));

            Assert.Equal(der, Der(cert));
        }

        [Fact]
        public void CertificateList_GivesBackItsEntriesAndEncodesToTheSameBytes()
        {
            CertificateList crl = Decode<CertificateList>(S.Crl);
            TBSCertList tbs = crl.tbsCertList;

            Assert.Equal(S.CaCert.SubjectDN.GetEncoded(), Der(tbs.issuer));
            Assert.Equal(S.NotBefore, Utc(tbs.thisUpdate));
            Assert.Equal(S.NotBefore.AddDays(7), Utc(tbs.nextUpdate));
            // Assert.Single also requires that the CRL has exactly one revoked entry.
            TBSCertList_revokedCertificates_element entry = Assert.Single(tbs.revokedCertificates.elements);
            Assert.Equal(new DerInteger(S.RevokedSerial).GetEncoded(), Der(entry.userCertificate));
            Assert.Equal(S.NotBefore.AddHours(1), Utc(entry.revocationDate));
            Assert.True(new Asn1ObjectIdentifier(_ImplicitValues.id_ce_cRLNumber).Equals(Assert.Single(tbs.crlExtensions.elements).extnID));

            Assert.Equal(S.Crl, Der(crl));
        }

        [Fact]
        public void OcspResponse_GivesBackItsSingleResponsesAndEncodesToTheSameBytes()
        {
            OCSPResponse response = Decode<OCSPResponse>(S.OcspResponse);
            // 0 is the enumerated value for a successful response.
            Assert.Equal(0, response.responseStatus.mValue);
            // responseBytes carries the BasicOCSPResponse DER inside an OCTET STRING, so it is
            // decoded in a second step and re-encoded on its own below.
            byte[] basicDer = Octets(response.responseBytes.response);
            BasicOCSPResponse basic = Decode<BasicOCSPResponse>(basicDer);

            SingleResponse[] single = basic.tbsResponseData.responses.elements;
            Assert.Equal(2, single.Length);
            Assert.Equal(new DerInteger(S.EeSerial).GetEncoded(), Der(single[0].certID.serialNumber));
            Assert.Equal(CertStatus._GOOD, single[0].certStatus.ChoiceID);
            Assert.Equal(new DerInteger(S.RevokedSerial).GetEncoded(), Der(single[1].certID.serialNumber));
            Assert.Equal(CertStatus._REVOKED, single[1].certStatus.ChoiceID);
            // The CA certificate is the only entry in certs.
            Assert.Equal(S.CaCert.GetEncoded(), Der(Assert.Single(basic.certs.elements)));

            // The inner response must re-encode exactly, and so must the outer one.
            Assert.Equal(basicDer, Der(basic));
            Assert.Equal(S.OcspResponse, Der(response));
        }

        [Fact]
        public void SignedData_GivesBackItsSignerInfoAndEncodesToTheSameBytes()
        {
            ContentInfo contentInfo = Decode<ContentInfo>(S.SignedData);
            // The CMS signedData content-type OID.
            Assert.True(new Asn1ObjectIdentifier(new[] { 1, 2, 840, 113549, 1, 7, 2 }).Equals(contentInfo.contentType));
            // content is an open type, so its DER is decoded again as SignedData.
            SignedData signedData = Decode<SignedData>(Der(contentInfo.content));

            Assert.Equal(S.SignedContent, Octets(signedData.encapContentInfo.eContent));
            SignerInfo signer = Assert.Single(signedData.signerInfos.elements);
            // sid is a CHOICE; BouncyCastle identified this signer by issuer and serial, so the
            // cast holds.
            IssuerAndSerialNumber sid = (IssuerAndSerialNumber)signer.sid.GetElement();
            Assert.Equal(new DerInteger(S.EeSerial).GetEncoded(), Der(sid.serialNumber));
            Assert.Equal(S.CaCert.SubjectDN.GetEncoded(), Der(sid.issuer));
            // The SHA-256 digest OID, matching the digest chosen when the sample was signed.
            Assert.True(new Asn1ObjectIdentifier(new[] { 2, 16, 840, 1, 101, 3, 4, 2, 1 }).Equals(signer.digestAlgorithm.algorithm));

            // The signed attributes are a DER SET OF: in any order they encode to the bytes signed.
            Array.Reverse(signer.signedAttrs.elements);
            // The expected bytes are BouncyCastle's own encoding of the unmodified signed
            // attributes.
            Assert.Equal(FirstSigner(new CmsSignedData(S.SignedData)).GetEncodedSignedAttributes(), Der(signer.signedAttrs));
            // Even with the attributes reversed, the whole ContentInfo still encodes to the
            // original input.
            Assert.Equal(S.SignedData, Der(contentInfo));
        }

        [Fact]
        public void AsnIO_WritesAFileAndReadsItBack()
        {
            // A unique temporary name; the finally block deletes the file even when an assertion
            // fails.
            string path = Path.Combine(Path.GetTempPath(), "asnio-" + Guid.NewGuid().ToString("N") + ".cer");
            try
            {
                // The re-encoded certificate is what gets written, so the read-back check also
                // covers encoding.
                AsnIO.dosyayaz(Der(Decode<Certificate>(S.EeCert.GetEncoded())), path);
                Assert.Equal(S.EeCert.GetEncoded(), AsnIO.dosyadanOKU(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Time_RefusesAnElementThatIsNoTime()
        {
            // An INTEGER tag matches neither Time alternative, so decoding must throw some
            // Asn1Exception type.
            Assert.ThrowsAny<Asn1Exception>(() => Decode<Time>(new DerInteger(5).GetEncoded()));
        }

        private static SignerInformation FirstSigner(CmsSignedData data)
        {
            // Returns the first signer, or null when there is none; the samples hold exactly one.
            foreach (SignerInformation s in data.GetSignerInfos().GetSigners())
                return s;
            return null;
        }
    }
}
