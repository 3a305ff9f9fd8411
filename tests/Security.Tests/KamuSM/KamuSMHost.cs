using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Security.Tests.SmartCard;
using tr.gov.galrebex.renvevik.esya.api.common.util;

namespace Security.Tests.KamuSM
{
    /// <summary>Starts 014's self host inside an application domain whose app.config is the one given (API licensed for the test).</summary>
    public sealed class HostInDomain : MarshalByRefObject
    {
        private IDisposable mServer;

        /// <summary>
        /// Runs inside the host's own domain because it is called through a proxy; static state
        /// such as the licence flag is per AppDomain, so the flag has to be set here.
        /// </summary>
        public void Start(string aAddress)
        {
            LicenseUtil.setLicensedForTests(true);
            // The returned IDisposable is kept so that Stop can shut the server down; Stop needs
            // Start to have run first.
            mServer = KamuSMController.Host.Program.Start(aAddress);
        }

        public void Stop()
        {
            mServer.Dispose();
        }
    }

    /// <summary>
    /// The world around 014 and 003: a card (SoftHSM2 token) whose key has a certificate from a test CA, the CA's
    /// CRL server, the timestamp authority and the document server stand-ins, a validation policy trusting the CA,
    /// and 014's host in its own application domain (direct signing) on localhost.
    /// </summary>
    public sealed class KamuSMWorld : IDisposable
    {
        /// <summary>
        /// Used as the token's PIN, for the pkcs11-tool login, and as the pin value that tests
        /// send.
        /// </summary>
        public const string Pin = "4321";
        public readonly SoftHsmToken Token;
        /// <summary>
        /// Created during field initialisation, before the constructor body; every file of the
        /// world lives here and Dispose deletes the folder.
        /// </summary>
        public readonly string Folder = ProgramRunner.NewTempDir();
        public readonly RevocationServer.RevocationServer Revocation;
        public readonly TimestampServer.TimestampServer Timestamp;
        public readonly DocumentServer.DocumentServer Documents;
        public readonly X509Certificate CardCert;
        public readonly string Host;
        /// <summary>
        /// Every domain that StartHost creates, including the tray hosts that tests start, so that
        /// Dispose unloads all of them.
        /// </summary>
        private readonly List<KeyValuePair<AppDomain, HostInDomain>> mHosts = new List<KeyValuePair<AppDomain, HostInDomain>>();

        public KamuSMWorld()
        {
            // Above the minimum the pool adds threads slowly, so with a small minimum a
            // synchronous call that waits on a server in the same process can stall.
            System.Threading.ThreadPool.SetMinThreads(32, 32);   // the host, the stand-ins and the test share this process
            AsymmetricCipherKeyPair caKeys = SoftHsmToken.NewRsaKeyPair();
            // Self-signed: the issuer equals the subject and the CA signs with its own private
            // key. It is marked as a CA and has no CRL URL.
            X509Certificate ca = Certificate("CN=KamuSM Test CA", "CN=KamuSM Test CA", caKeys.Public, caKeys.Private, null, true);
            Revocation = new RevocationServer.RevocationServer(ProgramRunner.FreePort(), ca, caKeys.Private);
            Timestamp = new TimestampServer.TimestampServer(ProgramRunner.FreePort());
            Directory.CreateDirectory(Path.Combine(Folder, "docs"));
            Directory.CreateDirectory(Path.Combine(Folder, "trusted"));
            // Stored in DER in the folder that the validation policy names as trusted.
            File.WriteAllBytes(Path.Combine(Folder, "trusted", "ca.cer"), ca.GetEncoded());
            File.WriteAllText(Path.Combine(Folder, "docs", "doc1.txt"), "first document");
            File.WriteAllText(Path.Combine(Folder, "docs", "doc2.txt"), "second document");
            // Serves the whole world folder, so both docs/ and signed/ URLs resolve under it.
            Documents = new DocumentServer.DocumentServer(ProgramRunner.FreePort(), Folder);
            // Both the 014 and 003 configs point their CertValidationPolicy setting at this file.
            File.WriteAllText(Path.Combine(Folder, "certval-policy.xml"), "<validation-policy><trusted-certificates folder=\""
                + Path.Combine(Folder, "trusted") + "\"/><revocation><crl url=\"" + Revocation.CrlUrl + "\"/></revocation></validation-policy>");

            Token = new SoftHsmToken("KamuSM Karti", Pin);
            AsymmetricCipherKeyPair cardKeys = SoftHsmToken.NewRsaKeyPair();
            CardCert = Certificate("CN=KamuSM Test CA", "CN=Ayse Imzaci, SERIALNUMBER=12345678901", cardKeys.Public, caKeys.Private, Revocation.CrlUrl, false);
            WriteToToken(cardKeys.Private, CardCert);

            // Started last, once the policy, the token and the card certificate are in place.
            Host = StartHost(ProgramRunner.FreePort(), false);
        }

        /// <summary>014's host in a new application domain with its own app.config; returns its api/Signer/ address.</summary>
        public string StartHost(int aPort, bool aTray)
        {
            // One file per port, so several hosts keep separate settings; port 5000 gives
            // host5000.config.
            string config = Path.Combine(Folder, "host" + aPort + ".config");
            // Sets the tray flag, the smart card and validation policy paths, and the P4 policy
            // OID, digest algorithm and digest.
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key=\"SysaRioTray\" value=\"" + (aTray ? "true" : "false") + "\"/>"
                + "<add key=\"SmartCardConfig\" value=\"smartcard-config.xml\"/>"
                + "<add key=\"CertValidationPolicy\" value=\"" + Path.Combine(Folder, "certval-policy.xml") + "\"/>"
                + "<add key=\"TurkishESigProfile.P4_1.PolicyOID\" value=\"2.999.14.4\"/>"
                + "<add key=\"TurkishESigProfile.P4_1.PolicyDigestAlg\" value=\"SHA-256\"/>"
                + "<add key=\"TurkishESigProfile.P4_1.PolicyDigest\" value=\"" + Convert.ToBase64String(new byte[32]) + "\"/>"
                + "</appSettings></configuration>");
            // The same ApplicationBase lets the new domain load the test's assemblies;
            // ConfigurationFile makes that domain read the file just written as its app.config.
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("KamuSMController" + aPort, null, setup);
            // HostInDomain derives from MarshalByRefObject, so the instance lives in the new
            // domain and the test gets back a proxy to it.
            HostInDomain host = (HostInDomain)domain.CreateInstanceAndUnwrap(typeof(HostInDomain).Assembly.FullName, typeof(HostInDomain).FullName);
            mHosts.Add(new KeyValuePair<AppDomain, HostInDomain>(domain, host));
            // One string carries both base addresses, separated by ';', so the host answers on
            // localhost and on 127.0.0.1.
            host.Start("http://localhost:" + aPort + "/;http://127.0.0.1:" + aPort + "/");
            return "http://localhost:" + aPort + "/api/Signer/";
        }

        public string DocumentUrl(string aName)
        {
            // DocumentUrl("doc1.txt") gives Documents.Url + "docs/doc1.txt", which is served from
            // Folder/docs.
            return Documents.Url + "docs/" + aName;
        }

        public string TimestampElements()
        {
            // The timestamp server's URL with a fixed suffix; tests pass it as the timeStamp or
            // tsElementsDescripted value.
            return Timestamp.Url + "timestamp0timestamp";
        }

        /// <summary>GET on the host as the browser page does; the status code and the body.</summary>
        public static KeyValuePair<int, string> Get(string aUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(aUrl);
            // 100000 ms is 100 seconds, which covers calls where the host waits on a tray program.
            request.Timeout = 100000;
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    return new KeyValuePair<int, string>((int)response.StatusCode, reader.ReadToEnd());
            }
            catch (WebException e) when (e.Response != null)
            {
                // HttpWebRequest throws on non-success statuses; reading the attached response
                // lets tests check a 500 and its message. Failures with no response, such as a
                // refused connection or a timeout, propagate.
                using (StreamReader reader = new StreamReader(e.Response.GetResponseStream()))
                    return new KeyValuePair<int, string>((int)((HttpWebResponse)e.Response).StatusCode, reader.ReadToEnd());
            }
        }

        public static string Q(string aValue)
        {
            // Escapes every reserved character, so a URL or a '+' survives query parsing; for
            // example '+' becomes %2B.
            return Uri.EscapeDataString(aValue);
        }

        public byte[] Received(string aName)
        {
            string file = Path.Combine(Folder, "signed", aName);
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        private static X509Certificate Certificate(string aIssuer, string aSubject, AsymmetricKeyParameter aPublic, AsymmetricKeyParameter aSigningKey, string aCrlUrl, bool aCa)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            // The serial comes from the current tick count.
            generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            generator.SetIssuerDN(new X509Name(aIssuer));
            generator.SetSubjectDN(new X509Name(aSubject));
            // Valid from one day before now until one year after.
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(aPublic);
            generator.AddExtension(X509Extensions.BasicConstraints, true, new BasicConstraints(aCa));
            // A CA gets certificate and CRL signing; an end entity gets non-repudiation and
            // digital signature.
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(aCa ? KeyUsage.KeyCertSign | KeyUsage.CrlSign : KeyUsage.NonRepudiation | KeyUsage.DigitalSignature));
            // Only the card certificate gets a distribution point; the CA certificate is made with
            // a null URL.
            if (aCrlUrl != null)
                generator.AddExtension(X509Extensions.CrlDistributionPoints, false, new CrlDistPoint(new[] { new DistributionPoint(
                    new DistributionPointName(new GeneralNames(new GeneralName(GeneralName.UniformResourceIdentifier, aCrlUrl))), null, null) }));
            // Signs with SHA-256 and RSA using aSigningKey, which is the CA key for both
            // certificates.
            return generator.Generate(new Asn1SignatureFactory("SHA256WITHRSA", aSigningKey));
        }

        /// <summary>Puts the key and its CA-issued certificate on the token under one CKA_ID (pkcs11-tool, as SoftHsmToken does).</summary>
        private void WriteToToken(AsymmetricKeyParameter aKey, X509Certificate aCert)
        {
            string keyFile = Path.Combine(Folder, "card.key.der");
            string certFile = Path.Combine(Folder, "card.cer");
            // The key is written as DER PKCS#8 PrivateKeyInfo and the certificate as DER, the
            // forms that pkcs11-tool reads here.
            File.WriteAllBytes(keyFile, PrivateKeyInfoFactory.CreatePrivateKeyInfo(aKey).GetDerEncoded());
            File.WriteAllBytes(certFile, aCert.GetEncoded());
            // Both runs log in with the PIN and use --id 01, so the key and the certificate share
            // one CKA_ID and can be paired.
            string tool = "--module " + SoftHsmToken.ModulePath + " --token-label \"" + Token.Label + "\" --login --pin " + Pin + " --id 01";
            foreach (string args in new[] { tool + " --label key01 --type privkey --write-object " + keyFile, tool + " --label cert01 --type cert --write-object " + certFile })
            {
                using (Process p = Process.Start(new ProcessStartInfo("pkcs11-tool", args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
                {
                    // The output is kept only for the exception message.
                    string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
                    p.WaitForExit();
                    // A non-zero exit stops fixture setup with the command and its output.
                    if (p.ExitCode != 0)
                        throw new InvalidOperationException("pkcs11-tool " + args + ": " + output);
                }
            }
        }

        public void Dispose()
        {
            foreach (KeyValuePair<AppDomain, HostInDomain> host in mHosts)
            {
                // Each host is stopped before its domain is unloaded.
                host.Value.Stop();
                AppDomain.Unload(host.Key);
            }
            Documents.Dispose();
            Timestamp.Dispose();
            Revocation.Dispose();
            Token.Dispose();
            // Removed last, after every server and the token are disposed, because they keep their
            // files in it.
            Directory.Delete(Folder, true);
        }
    }
}
