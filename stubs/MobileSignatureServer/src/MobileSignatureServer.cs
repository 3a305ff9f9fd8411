// Stands in for the mobile-signature broker (SOAP namespace http://Solrafen/MobileSigner) that 007's
// MobileSignatureServiceSoapClient calls, and for the operators and phones behind it. It listens on
// 127.0.0.1 only and answers the nine operations of the service contract (SOAP 1.1) for real: at start
// it makes a CA key and certificate; each subscriber (phone number given at start) gets an RSA key and a
// certificate issued by that CA the first time it is asked for. SignHash signs the given hash with the
// subscriber's key (PKCS#1 v1.5 over a DigestInfo), the certificate operations answer from the
// subscriber last named by setCertificateInitials for that operator, and the Vodafone pair builds the
// CMS signed attributes over a content hash and then a detached CMS signature over them. A number that
// is not a subscriber gets a SOAP fault "UNKNOWN_CLIENT".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Oiw;
using PkcsObjectIdentifiers = Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Signers;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Encoders;
using Org.BouncyCastle.X509;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;
using AttributeTable = Org.BouncyCastle.Asn1.Cms.AttributeTable;

namespace MobileSignatureServer
{
    public sealed class MobileSignatureServer : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://Solrafen/MobileSigner";

        private readonly HttpListener mListener = new HttpListener();
        private readonly SecureRandom mRandom = new SecureRandom();
        private readonly AsymmetricKeyParameter mCaKey;
        private readonly HashSet<string> mSubscribers;
        private readonly Dictionary<string, Tuple<AsymmetricKeyParameter, X509Certificate>> mKeys = new Dictionary<string, Tuple<AsymmetricKeyParameter, X509Certificate>>();
        private readonly Dictionary<string, string> mCurrentSubscriber = new Dictionary<string, string>();

        /// <summary>The CA that issues the subscribers' certificates (made at start).</summary>
        public X509Certificate CaCertificate { get; }

        /// <summary>The endpoint address for the client's app.config, e.g. http://127.0.0.1:8320/MobileSigner.</summary>
        public string Url { get; }

        public MobileSignatureServer(int aPort, params string[] aSubscribers)
        {
            mSubscribers = new HashSet<string>(aSubscribers);
            AsymmetricCipherKeyPair ca = NewKeyPair();
            mCaKey = ca.Private;
            X509Name name = new X509Name("CN=Stand-in Mobile Signature CA, O=Security tests");
            X509V3CertificateGenerator cg = NewCertificate(name, name, ca.Public);
            cg.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(true));
            cg.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.KeyCertSign | KeyUsage.CrlSign));
            CaCertificate = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", mCaKey, mRandom));

            Url = "http://127.0.0.1:" + aPort + "/MobileSigner";
            mListener.Prefixes.Add("http://127.0.0.1:" + aPort + "/");
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "MobileSignatureServer" }.Start();
        }

        /// <summary>The subscriber's certificate (made on first use); UNKNOWN_CLIENT for other numbers.</summary>
        public X509Certificate GetCertificate(string aPhoneNumber)
        {
            return KeyOf(aPhoneNumber).Item2;
        }

        private AsymmetricCipherKeyPair NewKeyPair()
        {
            RsaKeyPairGenerator kpg = new RsaKeyPairGenerator();
            kpg.Init(new KeyGenerationParameters(mRandom, 2048));
            return kpg.GenerateKeyPair();
        }

        private X509V3CertificateGenerator NewCertificate(X509Name aIssuer, X509Name aSubject, AsymmetricKeyParameter aPublic)
        {
            X509V3CertificateGenerator cg = new X509V3CertificateGenerator();
            cg.SetSerialNumber(new BigInteger(64, mRandom).Add(BigInteger.One));
            cg.SetIssuerDN(aIssuer);
            cg.SetSubjectDN(aSubject);
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(aPublic);
            return cg;
        }

        private Tuple<AsymmetricKeyParameter, X509Certificate> KeyOf(string aPhoneNumber)
        {
            lock (mKeys)
            {
                if (aPhoneNumber == null || !mSubscribers.Contains(aPhoneNumber))
                    throw new SoapFault("UNKNOWN_CLIENT");
                Tuple<AsymmetricKeyParameter, X509Certificate> key;
                if (!mKeys.TryGetValue(aPhoneNumber, out key))
                {
                    AsymmetricCipherKeyPair pair = NewKeyPair();
                    X509V3CertificateGenerator cg = NewCertificate(CaCertificate.SubjectDN,
                        new X509Name("CN=Mobile Subscriber " + aPhoneNumber + ", SERIALNUMBER=" + aPhoneNumber), pair.Public);
                    cg.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.NonRepudiation));
                    key = Tuple.Create(pair.Private, cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", mCaKey, mRandom)));
                    mKeys[aPhoneNumber] = key;
                }
                return key;
            }
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("MobileSignatureServer: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            XElement result;
            int status = 200;
            try
            {
                XElement operation = XDocument.Load(aContext.Request.InputStream).Root.Element(Soap + "Body").Elements().First();
                result = new XElement(Ns + (operation.Name.LocalName + "Response"), Operate(operation));
            }
            catch (Exception ex)
            {
                status = 500;
                result = new XElement(Soap + "Fault",
                    new XElement("faultcode", ex is SoapFault ? "s:Client" : "s:Server"),
                    new XElement("faultstring", ex.Message));
            }
            XDocument reply = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap.NamespaceName),
                new XElement(Soap + "Body", result)));
            byte[] encoded = Encoding.UTF8.GetBytes(reply.ToString(SaveOptions.DisableFormatting));
            aContext.Response.StatusCode = status;
            aContext.Response.ContentType = "text/xml; charset=utf-8";
            aContext.Response.ContentLength64 = encoded.Length;
            aContext.Response.OutputStream.Write(encoded, 0, encoded.Length);
            aContext.Response.Close();
        }

        private object Operate(XElement aOperation)
        {
            string name = aOperation.Name.LocalName;
            Func<string, string> arg = n => (string)aOperation.Element(Ns + n);
            switch (name)
            {
                case "setCertificateInitials":
                    KeyOf(arg("phoneNumber"));
                    lock (mCurrentSubscriber)
                        mCurrentSubscriber[OperatorName(arg("iOperator"))] = arg("phoneNumber");
                    return null;
                case "SignHash":
                    return Result(name, Convert.ToBase64String(SignHash(KeyOf(arg("phoneNumber")).Item1, Convert.FromBase64String(arg("hashForSign64")))));
                case "getDigestAlg":
                    return Result(name, "SHA-256");
                case "GetVodafoneFingerPrint":
                    return Result(name, FingerPrint(arg("phoneNumber"), Convert.FromBase64String(arg("base64Hash"))));
                case "GetVodafoneSignature":
                    return Result(name, Convert.ToBase64String(VodafoneSignature(aOperation.Element(Ns + "signatureReq"))));
            }
            X509Certificate cert = KeyOf(Current(arg("gsmOperator"))).Item2;
            switch (name)
            {
                case "getSigningCert":
                    return Result(name, Convert.ToBase64String(cert.GetEncoded()));
                case "getSigningCertAttr":
                    return Result(name, Convert.ToBase64String(new SigningCertificate(new EssCertID(Digest(new Sha1Digest(), cert.GetEncoded()), IssuerSerialOf(cert))).GetDerEncoded()));
                case "getSigningCertAttrv2":
                    return Result(name, Convert.ToBase64String(SigningCertificateV2Of(cert).GetDerEncoded()));
                case "getSignerIdentifier":
                    return Result(name, Convert.ToBase64String(new SignerIdentifier(new IssuerAndSerialNumber(cert.IssuerDN, cert.SerialNumber)).GetDerEncoded()));
            }
            throw new SoapFault("Unknown operation " + name);
        }

        private static XElement Result(string aOperation, object aValue)
        {
            return new XElement(Ns + (aOperation + "Result"), aValue);
        }

        // Operators come as a number (iOperator) or as the enum member's name (gsmOperator).
        private static string OperatorName(string aOperator)
        {
            string[] names = { "RALROVAN", "AVEA", "VODAFONE", "RENVEZO" };
            int index;
            return int.TryParse(aOperator, out index) && index >= 0 && index < names.Length ? names[index] : aOperator;
        }

        private string Current(string aOperator)
        {
            string phone;
            lock (mCurrentSubscriber)
                return mCurrentSubscriber.TryGetValue(OperatorName(aOperator), out phone) ? phone : null;
        }

        private static byte[] Digest(IDigest aDigest, byte[] aData)
        {
            aDigest.BlockUpdate(aData, 0, aData.Length);
            byte[] result = new byte[aDigest.GetDigestSize()];
            aDigest.DoFinal(result, 0);
            return result;
        }

        private static IssuerSerial IssuerSerialOf(X509Certificate aCert)
        {
            return new IssuerSerial(new GeneralNames(new GeneralName(aCert.IssuerDN)), new DerInteger(aCert.SerialNumber));
        }

        private static SigningCertificateV2 SigningCertificateV2Of(X509Certificate aCert)
        {
            return new SigningCertificateV2(new EssCertIDv2(Digest(new Sha256Digest(), aCert.GetEncoded()), IssuerSerialOf(aCert)));
        }

        /// <summary>RSA PKCS#1 v1.5 over the DigestInfo of a hash; the hash length names the algorithm.</summary>
        private static byte[] SignHash(AsymmetricKeyParameter aKey, byte[] aHash)
        {
            DerObjectIdentifier alg;
            switch (aHash.Length)
            {
                case 20: alg = OiwObjectIdentifiers.IdSha1; break;
                case 32: alg = NistObjectIdentifiers.IdSha256; break;
                case 48: alg = NistObjectIdentifiers.IdSha384; break;
                case 64: alg = NistObjectIdentifiers.IdSha512; break;
                default: throw new SoapFault("Hash of unknown length " + aHash.Length);
            }
            RsaDigestSigner signer = new RsaDigestSigner(new NullDigest(), alg);
            signer.Init(true, aKey);
            signer.BlockUpdate(aHash, 0, aHash.Length);
            return signer.GenerateSignature();
        }

        /// <summary>
        /// The CMS signed attributes (content type, signing time, message digest, signing certificate)
        /// over the content hash, their SHA-256 and the fingerprint shown on the phone (hex of the
        /// SHA-256 of that hash).
        /// </summary>
        private object[] FingerPrint(string aPhoneNumber, byte[] aContentHash)
        {
            X509Certificate cert = KeyOf(aPhoneNumber).Item2;
            Asn1EncodableVector attributes = new Asn1EncodableVector(
                new Attribute(CmsAttributes.ContentType, new DerSet(CmsObjectIdentifiers.Data)),
                new Attribute(CmsAttributes.SigningTime, new DerSet(new Org.BouncyCastle.Asn1.Cms.Time(DateTime.UtcNow))),
                new Attribute(CmsAttributes.MessageDigest, new DerSet(new DerOctetString(aContentHash))),
                new Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(SigningCertificateV2Of(cert))));
            byte[] signedAttributes = new DerSet(attributes).GetEncoded(Asn1Encodable.Der);
            byte[] hash = Digest(new Sha256Digest(), signedAttributes);
            return new object[]
            {
                new XElement(Ns + "FingerPrint", Hex.ToHexString(Digest(new Sha256Digest(), hash)).ToUpperInvariant()),
                new XElement(Ns + "HashOfSignedAttributes", Convert.ToBase64String(hash)),
                new XElement(Ns + "SignedAttributesBytes", Convert.ToBase64String(signedAttributes)),
                new XElement(Ns + "UserCert", Convert.ToBase64String(cert.GetEncoded()))
            };
        }

        /// <summary>A detached CMS SignedData whose signer signs the signed attributes of the fingerprint step.</summary>
        private byte[] VodafoneSignature(XElement aRequest)
        {
            Tuple<AsymmetricKeyParameter, X509Certificate> key = KeyOf((string)aRequest.Element(Ns + "PhoneNumber"));
            byte[] signedAttributes = Convert.FromBase64String((string)aRequest.Element(Ns + "FingerPrintResult").Element(Ns + "SignedAttributesBytes"));
            ISigner signer = SignerUtilities.GetSigner("SHA256WITHRSA");
            signer.Init(true, key.Item1);
            signer.BlockUpdate(signedAttributes, 0, signedAttributes.Length);
            X509Certificate cert = key.Item2;
            AlgorithmIdentifier sha256 = new AlgorithmIdentifier(NistObjectIdentifiers.IdSha256);
            SignerInfo signerInfo = new SignerInfo(new SignerIdentifier(new IssuerAndSerialNumber(cert.IssuerDN, cert.SerialNumber)), sha256,
                Asn1Set.GetInstance(signedAttributes), new AlgorithmIdentifier(PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance),
                new DerOctetString(signer.GenerateSignature()), (Asn1Set)null);
            SignedData signedData = new SignedData(new DerSet(sha256), new ContentInfo(CmsObjectIdentifiers.Data, null),
                new DerSet(cert.CertificateStructure), null, new DerSet(signerInfo));
            return new ContentInfo(CmsObjectIdentifiers.SignedData, signedData).GetEncoded(Asn1Encodable.Der);
        }

        public void Dispose()
        {
            mListener.Close();
        }

        private sealed class SoapFault : Exception
        {
            public SoapFault(string aMessage) : base(aMessage) { }
        }

        /// <summary>
        /// Usage: MobileSignatureServer.exe [port] [subscriber phone number …] (default 8320). Writes the CA
        /// certificate to mobile-ca.crt in the current folder and runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8320;
            using (MobileSignatureServer server = new MobileSignatureServer(port, args.Skip(1).ToArray()))
            {
                File.WriteAllBytes("mobile-ca.crt", server.CaCertificate.GetEncoded());
                Console.WriteLine("Mobile-signature broker stand-in listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
