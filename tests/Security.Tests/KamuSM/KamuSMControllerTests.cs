using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using Xunit;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace Security.Tests.KamuSM
{
    /// <summary>
    /// 014's actions as the browser page calls them: over HTTP on localhost, to the self-hosted controller signing with
    /// the card (SoftHSM2) through KamuSM; signed documents arrive at the document server stand-in.
    /// </summary>
    [Collection(SoftHsmToken.Collection)]
    public class KamuSMControllerTests : IClassFixture<KamuSMWorld>
    {
        private readonly KamuSMWorld mWorld;

        public KamuSMControllerTests(KamuSMWorld aWorld)
        {
            mWorld = aWorld;
        }

        /// <summary>
        /// Prefixes the fixture host's api/Signer/ address. Because Get also returns error
        /// responses, callers get the status and body for 500 answers as well.
        /// </summary>
        private KeyValuePair<int, string> Call(string aActionAndQuery)
        {
            return KamuSMWorld.Get(mWorld.Host + aActionAndQuery);
        }

        /// <summary>
        /// Goes from DER bytes to ContentInfo, then to SignedData, and takes only the first
        /// SignerInfo; the tests sign with a single signer.
        /// </summary>
        private static SignerInfo SignerOf(byte[] aSignature)
        {
            SignedData signedData = SignedData.GetInstance(ContentInfo.GetInstance(Asn1Object.FromByteArray(aSignature)).Content);
            return SignerInfo.GetInstance(signedData.SignerInfos[0]);
        }

        /// <summary>
        /// Fails if nothing arrived under signed/. It checks the first signer's type, then compares
        /// the encapsulated content with the original in docs/, which also proves that the content
        /// is carried inside the signature.
        /// </summary>
        private void AssertSigned(string aName, ESignatureType aType)
        {
            byte[] signature = mWorld.Received(aName);
            Assert.NotNull(signature);
            BaseSignedData signedData = new BaseSignedData(signature);
            Assert.Equal(aType, signedData.getSignerList()[0].getType());
            Assert.Equal(File.ReadAllBytes(Path.Combine(mWorld.Folder, "docs", aName)), signedData.getContent());
        }

        [Fact]
        public void CheckIsLocalCallGoesByTheCallersAddress()
        {
            Assert.Equal(new KeyValuePair<int, string>(200, "true"), Call("CheckIsLocalCall?cilCall=true"));
            Assert.Equal(new KeyValuePair<int, string>(200, "true"), KamuSMWorld.Get(mWorld.Host.Replace("localhost", "127.0.0.1") + "CheckIsLocalCall?cilCall=true"));
            // a caller at another address that names localhost as the host is refused
            Uri host = new Uri(mWorld.Host);
            using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                socket.Bind(new IPEndPoint(IPAddress.Parse("127.0.0.2"), 0));
                socket.Connect(IPAddress.Loopback, host.Port);
                using (NetworkStream stream = new NetworkStream(socket))
                {
                    // The request is written by hand so that the Host header can say localhost
                    // while the source address differs. "Connection: close" lets ReadToEnd return
                    // once the server closes.
                    byte[] request = Encoding.ASCII.GetBytes("GET " + host.AbsolutePath + "CheckIsLocalCall?cilCall=true HTTP/1.1\r\nHost: localhost:" + host.Port + "\r\nConnection: close\r\n\r\n");
                    stream.Write(request, 0, request.Length);
                    string answer = new StreamReader(stream).ReadToEnd();
                    // No HTTP client parses this answer, so the status is checked on the raw
                    // status line.
                    Assert.StartsWith("HTTP/1.1 500", answer);
                    Assert.Contains("Sadece kullanıcı makinasından çağrılabilir", answer);
                }
            }
        }

        [Fact]
        public void CertificateInfoShortAndFullComeFromTheCard()
        {
            // The short info must carry the subject name of the card certificate that the fixture
            // wrote to the token.
            Assert.Contains("Ayse Imzaci", Call("GetCurrentCertInfoShort?gccShort=true").Value);
            string full = Call("GetCurrentCertInfoFull?gccFull=true").Value;
            // The full info must carry the issuer CN and the SERIALNUMBER from the subject DN
            // built in KamuSMWorld.
            Assert.Contains("KamuSM Test CA", full);
            Assert.Contains("12345678901", full);
        }

        [Fact]
        public void SignDocumentMakesEsXLongOrBes()
        {
            Assert.Equal("true", Call("InitiliazeCert?timeStamp=" + KamuSMWorld.Q(mWorld.TimestampElements()) + "&xlong=true").Value);
            Assert.Equal("true", Call("SignDocument?documentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc1.txt")) + "&pin=" + KamuSMWorld.Pin + "&xlong=true").Value);
            AssertSigned("doc1.txt", ESignatureType.TYPE_ESXLong);
            Asn1Set unsigned = SignerOf(mWorld.Received("doc1.txt")).UnauthenticatedAttributes;
            // The set therefore has to hold five attributes.
            Assert.Equal(4, unsigned.Count - 1);     // signature timestamp + refs and values of the path and its CRL

            Assert.Equal("true", Call("SignDocument?documentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc2.txt")) + "&pin=" + KamuSMWorld.Pin + "&xlong=false").Value);
            AssertSigned("doc2.txt", ESignatureType.TYPE_BES);
            Assert.Equal("False", File.ReadAllText(Path.Combine(mWorld.Folder, "signed", "doc2.txt.xlong")));
        }

        [Fact]
        public void SignDocumentWithAWrongPinFails()
        {
            // Pin is "4321", so the login with 0000 fails; only the 500 status is checked.
            KeyValuePair<int, string> answer = Call("SignDocument?documentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc2.txt")) + "&pin=0000&xlong=false");
            Assert.Equal(500, answer.Key);
        }

        [Fact]
        public void SignDocumentP4CarriesThePolicy()
        {
            Assert.Equal("true", Call("InitiliazeCert?timeStamp=" + KamuSMWorld.Q(mWorld.TimestampElements()) + "&xlong=true").Value);
            Assert.Equal("true", Call("SignDocumentP4?documentPathP4=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc1.txt")) + "&pinP4=" + KamuSMWorld.Pin).Value);
            AssertSigned("doc1.txt", ESignatureType.TYPE_ESXLong);
            // Looks among the signed attributes for the one whose type is the signature policy
            // identifier.
            Attribute policy = Attribute.GetInstance(SignerOf(mWorld.Received("doc1.txt")).AuthenticatedAttributes.ToArray()
                .First(a => Attribute.GetInstance(a).AttrType.Equals(PkcsObjectIdentifiers.IdAAEtsSigPolicyID)));
            Assert.Contains("2.999.14.4", policy.AttrValues[0].ToString());
        }

        [Fact]
        public void SignStampUsesTheTimestampServerGiven()
        {
            string ts = mWorld.TimestampElements().Replace("+", "ees*");
            Assert.Equal("true", Call("SignStamp?tsElementsDescripted=" + KamuSMWorld.Q(ts) + "&sdocumentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc2.txt")) + "&spin=" + KamuSMWorld.Pin).Value);
            AssertSigned("doc2.txt", ESignatureType.TYPE_ESXLong);
        }

        [Fact]
        public void MultiDocumentSignSignsEachDocument()
        {
            // Both URLs go as one comma-separated value, escaped once by Q.
            string paths = mWorld.DocumentUrl("doc1.txt") + "," + mWorld.DocumentUrl("doc2.txt");
            Assert.Equal("true", Call("MultiDocumentSign?mdocumentPaths=" + KamuSMWorld.Q(paths) + "&mpin=" + KamuSMWorld.Pin + "&mxlong=false").Value);
            AssertSigned("doc1.txt", ESignatureType.TYPE_BES);
            AssertSigned("doc2.txt", ESignatureType.TYPE_BES);
        }

        [Fact]
        public void MultiDocumentSignP4SignsEachDocument()
        {
            Assert.Equal("true", Call("InitiliazeCert?timeStamp=" + KamuSMWorld.Q(mWorld.TimestampElements()) + "&xlong=true").Value);
            string paths = mWorld.DocumentUrl("doc1.txt") + "," + mWorld.DocumentUrl("doc2.txt");
            Assert.Equal("true", Call("MultiDocumentSignP4?mdocumentPathsP4=" + KamuSMWorld.Q(paths) + "&mpinP4=" + KamuSMWorld.Pin).Value);
            AssertSigned("doc1.txt", ESignatureType.TYPE_ESXLong);
            AssertSigned("doc2.txt", ESignatureType.TYPE_ESXLong);
        }

        [Fact]
        public void BESSingerSignsTheDocumentGiven()
        {
            // Written into docs/ so that the document server can serve it.
            File.WriteAllText(Path.Combine(mWorld.Folder, "docs", "kep.txt"), "KEP message");
            Assert.Equal("true", Call("BESSinger?besdocumentPaths=" + KamuSMWorld.Q(mWorld.DocumentUrl("kep.txt")) + "&bespin=" + KamuSMWorld.Pin).Value);
            BaseSignedData signedData = new BaseSignedData(mWorld.Received("kep.txt"));
            Assert.Equal(ESignatureType.TYPE_BES, signedData.getSignerList()[0].getType());
            // WriteAllText writes UTF-8, so decoding the content as UTF-8 must give back the exact
            // text.
            Assert.Equal("KEP message", System.Text.Encoding.UTF8.GetString(signedData.getContent()));
        }

        [Fact]
        public void ValidateSignatureReportsTheSignedDocument()
        {
            Assert.Equal("true", Call("InitiliazeCert?timeStamp=" + KamuSMWorld.Q(mWorld.TimestampElements()) + "&xlong=true").Value);
            Assert.Equal("true", Call("SignDocument?documentPath=" + KamuSMWorld.Q(mWorld.DocumentUrl("doc1.txt")) + "&pin=" + KamuSMWorld.Pin + "&xlong=true").Value);
            // The document server serves the whole world folder, so the file signed just before is
            // reachable under signed/.
            string report = Call("ValidateSignature?documentPath=" + KamuSMWorld.Q(mWorld.Documents.Url + "signed/doc1.txt")).Value;
            Assert.Contains("ALL_VALID", report);
            Assert.Contains("TYPE_ESXLong", report);
            // The report separates its lines with the HTML break "</br>".
            Assert.Contains("</br>", report);
        }
    }
}
