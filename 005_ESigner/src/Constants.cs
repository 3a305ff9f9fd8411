/*
 * Reads the signing library's configuration files and hands them to it. Init applies the licence
 * and then the smart card config once per process, while GetPolicy and GetMMPolicy parse and cache
 * the two validation policies on first use. Every file is resolved by GetConfigFileStream, which
 * prefers a Config folder next to the application and falls back to embedded resources.
 * CreateXadesContext combines the XML signature config with both cached policies into a new
 * Context for each XML document.
 */
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.smartcard.config;
using tr.gov.galrebex.renvevik.esya.api.smartcard.pkcs11;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Security.Tests")]

namespace ESigner {
    public class Constants {
        private static readonly string _configBaseEmbeded = "ESigner.Config.";
        private static readonly string _configBase = "Config";
        private static readonly string _policyFile = "certval-policy.xml";
        private static readonly string _mmPolicyFile = "certval-policy-malimuhur.xml";
        private static readonly string _xmlConfigFile = "xmlsignature-config.xml";
        private static readonly string _licenceFile = "lisans.xml";
        private static readonly string _smartCardConfigFile = "smartcard-config.xml";

        private static ValidationPolicy _policy;
        private static ValidationPolicy _mmPolicy;
        /// <summary>
        /// Set only after both the licence step and the card config step return; if either throws,
        /// it stays false and the next Init call repeats both steps.
        /// </summary>
        private static bool _initialized = false;

        public static void Init() {
            if (_initialized)
                return;
            // Neither step wraps errors, so a missing licence or card file leaves Init with the
            // raw FileNotFoundException from GetConfigFileStream.
            SetLicence();
            ReadCards();
            _initialized = true;
        }

        /// <summary>
        /// Test-only (visible to Security.Tests alone): the steps of Init behind the licence, which
        /// no licence file here can pass.
        /// </summary>
        internal static void InitBehindLicenceForTests() {
            ReadCards();
            _initialized = true;
        }

        private static void SetLicence() {
            LicenseUtil.setLicenseXml(GetConfigFileStream(_licenceFile));
        }

        private static void ReadCards() {
            CardType.applyCardTypeConfig(
                new SmartCardConfigParser()
                .readConfig(GetConfigFileStream(_smartCardConfigFile)));
        }

        /// <summary>
        /// Synchronized locks on the type, so concurrent first calls parse the policy file once,
        /// and later calls return the cached instance. A missing file is rethrown as
        /// SystemException with the FileNotFoundException inside.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ValidationPolicy GetPolicy() {
            if (_policy == null) {
                try {
                    _policy = PolicyReader.readValidationPolicy(GetConfigFileStream(_policyFile));
                } catch (FileNotFoundException e) {
                    throw new SystemException("Policy file could not be found", e);
                }
            }
            return _policy;
        }

        /// <summary>
        /// Uses the same lazy caching as GetPolicy, but over the second policy file;
        /// CreateXadesContext registers the result under its own name.
        /// </summary>
        public static ValidationPolicy GetMMPolicy() {
            if (_mmPolicy == null) {
                try {
                    _mmPolicy = PolicyReader.readValidationPolicy(GetConfigFileStream(_mmPolicyFile));
                } catch (FileNotFoundException e) {
                    throw new SystemException("MM Policy file could not be found", e);
                }
            }
            return _mmPolicy;
        }

        /// <summary>
        /// Not cached: each call reads the file again and returns a new stream positioned at its
        /// start.
        /// </summary>
        public static Stream GetXMLSignatureConfigStream() {
            try {
                return GetConfigFileStream(_xmlConfigFile);
            } catch (FileNotFoundException e) {
                throw new SystemException("XML Signature Config file could not be found", e);
            }
        }

        public static Context CreateXadesContext(System.Xml.XmlDocument xmlDoc) {
            var context = new Context { Document = xmlDoc };

            // A fresh Config is parsed on every call, so changes made here affect only this
            // context; the two policies, though, are the shared cached instances.
            Config cfg = new Config(GetXMLSignatureConfigStream());
            cfg.ValidationConfig.CertificateValidationPolicy = GetPolicy();
            // The second policy is added under the key MaliMuhurCertificate, alongside the default
            // policy set on the line before.
            cfg.ValidationConfig.getCertValidationPolicies().register("MaliMuhurCertificate", GetMMPolicy());
            cfg.Parameters.AddTimestampValidationData = true;
            context.Config = cfg;
            return context;
        }

        /**
		 * First try to get related config file from the Config folder in the application base directory
		 * If not exists, look in embedded resources
		 */
        static Stream GetConfigFileStream(string configFileName) {
            // For lisans.xml this gives the resource name ESigner.Config.lisans.xml, while the
            // external path is the application base directory, then Config, then lisans.xml.
            string embedFile = _configBaseEmbeded + configFileName;

            string externalFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _configBase, configFileName);
            if (File.Exists(externalFile)) {
                // The file is copied into memory and closed before returning, so callers get a
                // seekable stream rewound to position 0 and hold no file handle.
                var ms = new MemoryStream();
                using (var fs = File.OpenRead(externalFile)) {
                    fs.CopyTo(ms);
                }

                ms.Position = 0;
                return ms;
            }

            // Resources are looked up in the assembly that declares ESignerManager.
            var asm = typeof(ESignerManager).Assembly;
            using (var fs = asm.GetManifestResourceStream(embedFile)) {
                // When the resource is missing, the exception lists the assembly name and every
                // embedded resource name, so a wrong name prefix shows up in the message.
                if (fs == null) {
                    string allResources = string.Join(Environment.NewLine, asm.GetManifestResourceNames());
                    throw new FileNotFoundException(
                        $"Config dosyası bulunamadı: {embedFile}{Environment.NewLine}Assembly: {asm.FullName}{Environment.NewLine}Resources: {Environment.NewLine}{allResources}");
                }

                var ms = new MemoryStream();
                fs.CopyTo(ms);
                ms.Position = 0;
                return ms;
            }
        }
    }
}
