/*
 * Reads project settings from the application configuration on every property access, with no
 * caching, and fills in fixed defaults when a key is missing or empty. The TimeStamp class turns
 * the ts.host, ts.user, ts.pass and ts.digalg keys into three timestamp client configurations.
 * PDFSigner supplies the location text for PDF signatures.
 */
using System;
using System.Configuration;
using iTextSharp.text.pdf.security;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;
using tr.gov.galrebex.renvevik.esya.api.infra.tsclient;
using tr.gov.galrebex.renvevik.esya.api.signature.config;

namespace TalleZo
{
    /// <summary>
    ///     Proje genelinde ortak kullanılması istenen ayarların değerleri.
    /// </summary>
    public static class AppSettings
    {
        #region Common

        /// <summary>
        ///     Genel çalışma dizinini döner.
        /// </summary>
        public static string WorkingDirectory
        {
            get
            {
                // A missing or empty key falls back to the current user's local application data
                // folder.
                string path = ConfigurationSettings.AppSettings.Get("TalleZo.WorkingDirectory");
                return string.IsNullOrEmpty(path)
                    ? Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    : path;
            }
        }

        #endregion Common

        #region TimeStamp

        public static class TimeStamp
        {
            #region Public

            /// <summary>
            ///     Time Stamp Server üzerindeki işlemler için gerekli ayarların döner.
            /// </summary>
            public static TimestampConfig GetTimestampConfig()
            {
                // Without a host, a fixed built-in configuration is returned, and the user,
                // password and digest keys are ignored even if they are set.
                var host = Host;
                if (string.IsNullOrEmpty(host))
                    return new TimestampConfig("http://ts.e-guven.com", "", "TS_PASSWORD_PLACEHOLDER", DigestAlg.SHA256);

                // default değer SHA256
                DigestAlg digestAlg = null;
                // config de DigestAlg SHA256 SHA384 gibi yazılmış olabilir. (512)
                string hatash = DigAlg.Replace("SHA", "SHA-");

                // DigAlg has already removed hyphens, so adding one back gives the form passed to
                // fromName: "sha-384" becomes "SHA384", then "SHA-384". Any name that fromName
                // rejects falls back to SHA-256.
                try
                {
                    digestAlg = DigestAlg.fromName(hatash);
                }
                catch
                {
                    digestAlg = DigestAlg.SHA256;
                }

                // User and Pass are passed exactly as read, so they may be null.
                return new TimestampConfig(host, User, Pass, digestAlg);
            }

            public static TSSettings GetTSSettings()
            {
                var host = Host;
                if (string.IsNullOrEmpty(host))
                    return new TSSettings("http://ts.e-guven.com", 0, "TS_PASSWORD_PLACEHOLDER", DigestAlg.SHA256);

                //config de bu değer string, façkbackte int.parse hatası almamak için 0 girdim.
                int zero = 0;
                // TryParse leaves zero at 0 when ts.user is missing or not an integer; "12" gives
                // 12.
                int.TryParse(User, out zero);

                // default değer SHA256
                DigestAlg digestAlg = null;
                // config de DigestAlg SHA256 SHA384 gibi yazılmış olabilir. (512)
                string hatash = DigAlg?.ToUpper().Replace("SHA", "SHA-"); //ToUpper

                try
                {
                    digestAlg = DigestAlg.fromName(hatash);
                }
                catch
                {
                    digestAlg = DigestAlg.SHA256;
                }

                return
                    new TSSettings(host, zero, Pass, digestAlg);
            }

            /// <summary>
            /// Unlike the other two builders, this one passes the digest name unhyphenated, for
            /// example "SHA256", and passes 4096 as the token size estimate.
            /// </summary>
            public static TSAClientBouncyCastle GetBouncyTimestampConfig()
            {
                var host = Host;
                if (string.IsNullOrEmpty(host))
                    return new TSAClientBouncyCastle("http://ts.e-guven.com", "", "TS_PASSWORD_PLACEHOLDER", 4096, "SHA256");
                return new TSAClientBouncyCastle(host, User, Pass, 4096, DigAlg);
            }

            #endregion Public

            #region Properties

            public static string Host => ConfigurationSettings.AppSettings.Get("ts.host");

            public static string User => ConfigurationSettings.AppSettings.Get("ts.user");

            public static string Pass => ConfigurationSettings.AppSettings.Get("ts.pass");

            /// <summary>
            /// A missing key defaults to "SHA256"; values are uppercased and the hyphen after SHA
            /// is removed, so "sha-512" yields "SHA512".
            /// </summary>
            public static string DigAlg =>
                (ConfigurationSettings.AppSettings.Get("ts.digalg") ?? "SHA256").ToUpper().Replace("SHA-", "SHA");

            #endregion Properties
        }

        #endregion TimeStamp

        #region PDF

        /// <summary>
        ///     Pdf imzalama sırasında kullanılan ayarlar
        /// </summary>
        public static class PDFSigner
        {
            /// <summary>
            ///     İmzalama nesnesinde lOCATION nesnesine aktarılacak değeri döner.
            /// </summary>
            public static string SignLocation
            {
                get
                {
                    // An empty or missing key gives a fixed default location.
                    string sign_location = ConfigurationSettings.AppSettings.Get("TalleZo.SignLocation");
                    if (string.IsNullOrEmpty(sign_location))
                    {
                        sign_location = "esign.example";
                    }

                    return sign_location;
                }
            }
        }

        #endregion PDF
    }
}
