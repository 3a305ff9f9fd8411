/*
 * Holds the shared setup for a smart-card signing client built on the ESYA signature API. The
 * static constructor runs once before any member is used. It picks the install root, copies the
 * licence and two config XML files into the user's local app data folder, points log4net's file
 * output there, loads the licence, and registers validation policies read from the local policy
 * file. The helpers then build signing contexts from those local copies, turn streams into
 * signable bytes, write and read signature containers under the test-data folder, and read
 * Description texts off enum values by reflection.
 */
using log4net;
using log4net.Appender;
using log4net.Repository;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.signature;
using tr.gov.galrebex.renvevik.esya.api.signature.certval;
using tr.gov.galrebex.renvevik.esya.api.signature.config;
using tr.gov.galrebex.renvevik.esya.api.signature.impl;

namespace ZenleNo
{
    public class Constants
    {
        #region UI Colors

        /// <summary>
        /// Colour values are #rrggbb hex strings.
        /// </summary>
        public const string buttonBackColor = "#d9712e";
        public const string buttonBorderColor = "#d9712e";
        public const string footerTextColor = "#dadada";
        public const string infoText = "Seçtiğiniz akıllı kartın PIN kodunu ve web sayfasında görünen 6 hanelik şifreyi giriniz";
        public const string keypadBackColor = "#d7d7d7";
        public const string mainBackColor = "#ececec";
        public const string noCertificateText = "Sertifika seçilmedi";
        public const string textColor = "#656565";

        #endregion
        #region ErrorTypes
        /// <summary>
        /// GetDescription reads the Description text of a member; Exception carries none, so its
        /// description comes back null.
        /// </summary>
        public enum ErrorTypes
        {
            [Description("Bu uygulama .NET Framework 4.5 versiyonuna ihtiyaç duyar. Lütfen https://www.microsoft.com/tr-tr/download/details.aspx?id=30653 adresinden ilgili versiyonu indirip bilgisayarınıza kurunuz.")]
            FrameworkVersion = 1,
            [Description("Uygulamanızın daha güncel versiyonunu yandaki linkten indirip bilgisayarınıza kurunuz.")]
            AppVersion = 2,
            Exception = 3,
            [Description("Uygulama zalmezo-kep sunucuları ile bağlantı kuramadı. Lütfen daha sonra tekrar deneyiniz.")]
            ClientException = 4,
        };

        public const string ApplicationKey = "KEPAPP";
        public const string TokenHeaderName = "KepApplication-Token";
        /// <summary>
        /// The backslashes are escaped, so the actual value ends in a single backslash.
        /// </summary>
        public const string subkey = "SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\";

        #endregion
        /// <summary>
        /// Mutable and shared: getPath picks the file extension from it, so a container must be
        /// read back with the same value it was written with.
        /// </summary>
        public static SignatureFormat signatureFormat = SignatureFormat.CAdES;
        /// <summary>
        /// Set only by the static constructor; every licence, config, image and test-data path is
        /// built from it.
        /// </summary>
        public static String ROOT;
        public static String LICENCE_FILE;
        private static readonly String POLICY_CRL_ONLY;
        private static readonly String POLICY_OCSP_ONLY;
        /// <summary>
        /// Filled once in the static constructor and handed out as the same instance by the
        /// getters.
        /// </summary>
        private static CertValidationPolicies crlPolicies = new CertValidationPolicies();
        private static CertValidationPolicies ocspPolicies = new CertValidationPolicies();
        private static ValidationPolicy policy = new ValidationPolicy();

        /// <summary>
        /// Runs once, on first use of any static member, so every step below happens before any
        /// helper can run.
        /// </summary>
        static Constants()
        {
            string dir = Directory.GetCurrentDirectory();

            // Two levels above the working directory, e.g. C:\app\bin\Debug gives C:\app.
            ROOT = Directory.GetParent(dir).Parent.FullName;

            // From such a path the working directory itself is taken as the root instead.
            if (dir.Contains("x86") ||  dir.Contains("Program Files")){
                ROOT = dir;
            }

            string localFolder = Application.LocalUserAppDataPath;
            // When Passed is set, the whole if/else below is skipped, since the unbraced if
            // governs it; otherwise the licence is copied on every start, replacing any local
            // copy.
            if (!LicenceForTests.Passed)
            if (!File.Exists(localFolder + "\\lisans.xml"))
            {
                File.Copy(ROOT + "\\lisans\\lisans.xml", localFolder + "\\lisans.xml");
            }
            else
            {
                File.Copy(ROOT + "\\lisans\\lisans.xml", localFolder + "\\lisans.xml", true);
            }
            
            // Unlike the licence, the config copies are made only when missing, so an existing
            // local copy is kept.
            if (!File.Exists(localFolder + "\\certval-policy-local.xml"))
            {
                File.Copy(ROOT + "\\config\\certval-policy-local.xml", localFolder + "\\certval-policy-local.xml");
            }

            if (!File.Exists(localFolder + "\\esya-signature-config.xml"))
            {
                File.Copy(ROOT + "\\config\\esya-signature-config.xml", localFolder + "\\esya-signature-config.xml");
            }

            // Needs ROOT already set, because the log4net XML is read from ROOT\config.
            InitializeLog4Net(localFolder);
            LICENCE_FILE = localFolder + "\\lisans.xml";
            POLICY_CRL_ONLY = localFolder + "\\certval-policy-local.xml";
            POLICY_OCSP_ONLY = localFolder + "\\\\certval-policy-local.xml";
            // Must come after the LICENCE_FILE assignment above, because setLicence opens that
            // path.
            if (!LicenceForTests.Passed)
            setLicence();

            // Each policy file is parsed once here; getCRLOnlyPolicies and getOCSPOnlyPolicies
            // return these instances.
            crlPolicies.register(null, PolicyReader.readValidationPolicy(POLICY_CRL_ONLY));
            ocspPolicies.register(null, PolicyReader.readValidationPolicy(POLICY_OCSP_ONLY));
        }


        public static void InitializeLog4Net(string localFolder)
        {
            log4net.Config.XmlConfigurator.Configure(new FileInfo(ROOT + "/config/log4net.xml"));

            //here log file is configured at runtime by overriding  selected appender
            ILoggerRepository rep = LogManager.GetRepository();
            IAppender[] appenders = rep.GetAppenders();
            // Only the first appender is moved; First throws when none is configured, and the cast
            // below gives null if it is not a FileAppender.
            IAppender appender = appenders.First();
            log4net.Appender.FileAppender fileAppender = appender as log4net.Appender.FileAppender;
            // Keeps the configured file name but moves it, e.g. logs\app.log becomes app.log
            // inside localFolder.
            fileAppender.File = Path.Combine(localFolder, Path.GetFileName(fileAppender.File));
            // ActivateOptions reopens the appender so the new path takes effect.
            fileAppender.ActivateOptions();
        }
        public static void setLicence()
        {
            // The stream is disposed as soon as the licence XML has been handed to LicenseUtil.
            using (Stream stream = new FileStream(LICENCE_FILE, FileMode.Open, FileAccess.Read))
            {
                LicenseUtil.setLicenseXml(stream);
            }
        }

        public static tr.gov.galrebex.renvevik.esya.api.signature.Context createContext(Stream ozet)
        {
            Uri uri = new Uri(ROOT + "\\images");
            // Reads the copy placed in local app data by the static constructor, not the one under
            // ROOT.
            Config config = new Config(Application.LocalUserAppDataPath + "\\esya-signature-config.xml");
            tr.gov.galrebex.renvevik.esya.api.signature.Context c = new tr.gov.galrebex.renvevik.esya.api.signature.Context(new Uri(uri.AbsoluteUri));
            
            c.setConfig(config);
            // The whole stream is read into memory here and becomes the data to be signed.
            c.setData(getContent(ozet));
            return c;
        }

        

        public static Signable getContent(Stream ozet)
        {
            // The bytes are labelled text/plain regardless of what the stream holds.
            return new SignableBytes(ToByteArray(ozet), null, "text/plain");
        }

        /// <summary>
        /// Convert System.IO.Stream to Byte[]
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static Byte[] ToByteArray(Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Rewinding makes the whole stream be copied even if it was read before; a
                // non-seekable stream throws here.
                stream.Position = 0;
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }

        }

        public static bool getCheckQCStatement()
        {
            // QC statement checking is turned off for every caller.
            return false;
        }

        public static String getPath(String fileName)
        {
            String extension = "";
            // For example, fileName "ornek" with CAdES gives ROOT/testVerileri/ornek.p7s.
            switch (Constants.signatureFormat)
            {
                case SignatureFormat.XAdES:
                    extension = ".xml";
                    break;
                case SignatureFormat.CAdES:
                    extension = ".p7s";
                    break;
                default:
                    // Any format other than XAdES or CAdES has no known extension, so the call
                    // fails.
                    throw new SystemException();
            }

            return ROOT + "/testVerileri/" + fileName + extension;
        }

        public static void dosyaYaz(SignatureContainer sc, String fileName)
        {
            // FileMode.Create replaces any existing file of the same name.
            FileStream outStream = new FileStream(Constants.getPath(fileName), FileMode.Create);
            sc.write(outStream);
            outStream.Close();
        }

        public static SignatureContainer readSignatureContainer(string fileName, tr.gov.galrebex.renvevik.esya.api.signature.Context c)
        {
            // The path comes from getPath, so signatureFormat must match the format the file was
            // written in.
            FileStream inStream = new FileStream(Constants.getPath(fileName), FileMode.Open, FileAccess.Read);
            SignatureContainer signatureContainer = SignatureFactory.readContainer(inStream, c);
            inStream.Close();

            return signatureContainer;
        }
        
        public static CertValidationPolicies getCRLOnlyPolicies()
        {
            return crlPolicies;
        }

        public static ValidationPolicy getPolicy()
        {
            // Unlike the cached policy sets, each call parses the file again and returns a new
            // object.
            return PolicyReader.readValidationPolicy(new FileStream(POLICY_CRL_ONLY, FileMode.Open));
        }

        /// <summary>
        /// Sadece OCSP üzerinden sorgulama
        /// </summary>
        /// <returns></returns>
        public static CertValidationPolicies getOCSPOnlyPolicies()
        {
            return ocspPolicies;
        }

        /// <summary>
        /// Read an attribute value from an enum value or its numeric value. Or from a Type for the static meta attributes
        /// </summary>
        /// <typeparam name="TBase">The type we expect the attribute to be</typeparam>
        /// <typeparam name="TValue">The type we expect the value of the attribute to be</typeparam>
        /// <param name="o">The attribute source. Can be an enum value/numeric value of an enum value or a Type</param>
        /// <param name="attribute">The static property we want to read of the attribute</param>
        /// <param name="key">If 'o' is a type, then this is the numeric value of the emum to read the attribute from</param>
        /// <returns></returns>
        private static TValue GetAttributeValue<TBase, TValue>(object o, string attribute, int key = -1)
        {
            // A Type is turned into its enum value for key; with key -1 that value usually has no
            // named member, and the result is then default.
            if (o is Type)
            {
                o = Enum.ToObject((Type)o, key);
            }
            Type type = o.GetType();
            // Looks up the enum field named after the value; an undefined numeric value such as 5
            // prints as "5", finds no member and yields default.
            MemberInfo[] info = type.GetMember(o.ToString());
            if (info != null && info.Length > 0)
            {
                object[] attribs = info[0].GetCustomAttributes(typeof(TBase), false);
                if (attribs != null && attribs.Length > 0)
                {
                    // Reads the named property, which must have type TValue, from the first
                    // matching attribute only.
                    return (TValue)attribs[0].GetType().GetProperty(attribute, typeof(TValue)).GetValue(attribs[0], null);
                }
            }
            // Also reached when the member has no such attribute, so a string result is null.
            return default(TValue);
        }

        public static string GetDescription(Object en)
        {
            // Passing -1 means an enum value, not a Type, is the useful input here.
            return GetAttributeValue<DescriptionAttribute, string>(en, "Description", -1);
        }

    }

    /// <summary>
    /// Test-only (visible to Security.Tests alone): Constants starts behind the licence steps, which no licence
    /// file here can pass (LicenseUtil refuses every licence).
    /// </summary>
    internal static class LicenceForTests
    {
        /// <summary>
        /// When true, the static constructor neither copies the licence nor loads it.
        /// </summary>
        internal static bool Passed;
    }
}
