using System;
using System.Diagnostics;
using System.IO;
using Org.BouncyCastle.Asn1.Sec;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Security.Tests.SmartCard
{
    /// <summary>
    /// A SoftHSM2 token of its own for one test, standing in for a smart card: a temporary folder with its own
    /// softhsm2.conf (SOFTHSM2_CONF is set in this process, so load the module after creating the token), one
    /// initialised token, and keys with BouncyCastle-made certificates written to it by pkcs11-tool (opensc).
    /// Tests that use it join the SoftHSM collection, since SOFTHSM2_CONF is process-wide.
    /// </summary>
    public sealed class SoftHsmToken : IDisposable
    {
        public const string Collection = "SoftHSM";

        /// <summary>SoftHSM2's PKCS#11 module (Debian softhsm2); SOFTHSM2_MODULE overrides it.</summary>
        public static readonly string ModulePath = Environment.GetEnvironmentVariable("SOFTHSM2_MODULE") ?? "/usr/lib/softhsm/libsofthsm2.so";

        private static readonly SecureRandom sRandom = new SecureRandom();
        private readonly string mConfig;
        private int mObjects;

        public string Folder { get; }
        public string Label { get; }
        public string Pin { get; }

        /// <summary>A token of its own folder, or one more token in aBeside's folder (so the module shows both; aBeside's Dispose deletes it).</summary>
        public SoftHsmToken(string aLabel, string aPin, SoftHsmToken aBeside = null)
        {
            Folder = aBeside?.Folder ?? Path.Combine(Path.GetTempPath(), "softhsm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "tokens"));
            mConfig = Path.Combine(Folder, "softhsm2.conf");
            File.WriteAllText(mConfig, "directories.tokendir = " + Path.Combine(Folder, "tokens") + "\nobjectstore.backend = file\nlog.level = ERROR\n");
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", mConfig);
            Label = aLabel;
            Pin = aPin;
            Run("softhsm2-util", "--init-token --free --label \"" + aLabel + "\" --pin " + aPin + " --so-pin 87654321");
        }

        public static AsymmetricCipherKeyPair NewRsaKeyPair()
        {
            RsaKeyPairGenerator generator = new RsaKeyPairGenerator();
            generator.Init(new KeyGenerationParameters(sRandom, 2048));
            return generator.GenerateKeyPair();
        }

        public static AsymmetricCipherKeyPair NewEcKeyPair()
        {
            ECKeyPairGenerator generator = new ECKeyPairGenerator();
            generator.Init(new ECKeyGenerationParameters(SecObjectIdentifiers.SecP256r1, sRandom));
            return generator.GenerateKeyPair();
        }

        /// <summary>
        /// Makes a self-signed certificate for the key pair with the given key usage (KeyUsage bits) and the caller's further extensions, and puts the
        /// private key and the certificate on the token under one CKA_ID.
        /// </summary>
        public X509Certificate AddKeyAndCertificate(AsymmetricCipherKeyPair aKeys, string aSubject, int aKeyUsage, Action<X509V3CertificateGenerator> aExtensions = null)
        {
            X509V3CertificateGenerator generator = new X509V3CertificateGenerator();
            generator.SetSerialNumber(new BigInteger(64, sRandom).Add(BigInteger.One));
            generator.SetIssuerDN(new X509Name(aSubject));
            generator.SetSubjectDN(new X509Name(aSubject));
            generator.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            generator.SetNotAfter(DateTime.UtcNow.AddYears(1));
            generator.SetPublicKey(aKeys.Public);
            generator.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(aKeyUsage));
            aExtensions?.Invoke(generator);
            string signatureAlg = aKeys.Private is RsaKeyParameters ? "SHA256WITHRSA" : "SHA256WITHECDSA";
            X509Certificate cert = generator.Generate(new Asn1SignatureFactory(signatureAlg, aKeys.Private));

            string id = (++mObjects).ToString("X2");
            string keyFile = Path.Combine(Folder, id + ".key.der");
            string certFile = Path.Combine(Folder, id + ".cert.der");
            File.WriteAllBytes(keyFile, PrivateKeyInfoFactory.CreatePrivateKeyInfo(aKeys.Private).GetDerEncoded());
            File.WriteAllBytes(certFile, cert.GetEncoded());
            string tool = "--module " + ModulePath + " --token-label \"" + Label + "\" --login --pin " + Pin + " --id " + id;
            Run("pkcs11-tool", tool + " --label key" + id + " --type privkey --write-object " + keyFile);
            Run("pkcs11-tool", tool + " --label cert" + id + " --type cert --write-object " + certFile);
            return cert;
        }

        private void Run(string aProgram, string aArguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(aProgram, aArguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["SOFTHSM2_CONF"] = mConfig;
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(aProgram + " " + aArguments + " failed: " + output);
            }
        }

        /// <summary>
        /// Finalises every PKCS#11 module the API has loaded, as a program's exit would, so the next test's token is
        /// seen: a card manager dropped with its session still open keeps the module loaded with the old token.
        /// </summary>
        public static void ReleaseModules()
        {
            Type moduleType = typeof(tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.CardType).Assembly.GetType("tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11.Pkcs11Module");
            System.Collections.IDictionary modules = (System.Collections.IDictionary)moduleType.GetField("sModules", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            lock (modules)
            {
                foreach (object module in modules.Values)
                    ((IDisposable)moduleType.GetField("mLibrary", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(module)).Dispose();
                modules.Clear();
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }

    [CollectionDefinition(SoftHsmToken.Collection, DisableParallelization = true)]
    public class SoftHsmCollection
    {
    }
}
