/*
 * Holds the process-wide licence and gates library features on it. SetLicence decrypts and parses
 * a key into title, last valid date and modules, and stores the result in a static property.
 * CheckLicence, called at signing and upgrade entry points, throws LicenceException when no
 * licence is set, the key is missing, the licence has expired, or a requested module is not
 * covered.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Security.Tests")]

namespace TalleZo
{
    public class Licence
    {
        /// <summary>
        /// Static and shared by the whole process; each SetLicence call replaces it.
        /// </summary>
        internal static Licence CurrentLicence { get; private set; }
        private string licenceKey;

        public static void SetLicence(string licenceKey)
        {
            if (string.IsNullOrEmpty(licenceKey))
                throw new LicenceException("Lisans anahtarı geçilmedi");

            // The constructor throws on a malformed key before this assignment, so a failed call
            // keeps the previous licence.
            CurrentLicence = new Licence(licenceKey);
        }

        /// <summary>
        /// With module null only the key and expiry are checked; with a module, All or that module
        /// must also be present.
        /// </summary>
        /// <summary>
        /// Test-only entry into the licensed state (visible to Security.Tests alone): every module,
        /// no expiry; false removes the licence again.
        /// </summary>
        internal static void SetLicensedForTests(bool licensed)
        {
            CurrentLicence = licensed ? new Licence(null) { licenceKey = "tests", Title = "tests", LastValidDate = DateTime.MaxValue, AvailableLicenceModules = new[] { LicenceModules.All } } : null;
        }

        internal static void CheckLicence(LicenceModules? module = null)
        {
            if (CurrentLicence == null)
                throw new LicenceException("Lisans anahtarı belirtilmedi.");
            CurrentLicence.Check();
            if (module != null && !CurrentLicence.HasModuleLicence(module.Value))
                throw new LicenceException("Lisansınız bu modülü kapsamıyor.");
        }

        /// <summary>
        /// Decrypted format: title|lastValidDate|module;module|TalleZo; extra fields after the
        /// fourth are ignored.
        /// </summary>
        internal Licence(string key)
        {
            // A null or empty key leaves every field unset, so a later Check throws because the
            // key is missing.
            if (string.IsNullOrEmpty(key))
                return;
            licenceKey = key;
            string decryptedLicence = null;
            try
            {
                decryptedLicence = Cryptography.DecryptData(key);
            }
            catch
            {
                throw new LicenceException("Geçersiz lisans anahtarı.");
            }

            // A decrypted text with three '|' separators splits into four parts; with fewer
            // separators the key is rejected.
            var decryptedLicenceParts = (decryptedLicence ?? "").Split('|');
            if (decryptedLicenceParts.Length < 4)
                throw new LicenceException("Geçersiz lisans anahtarı.");
            if (decryptedLicenceParts[3] != "TalleZo")
                throw new LicenceException("Geçersiz lisans tipi.");
            // Lowercasing with a fixed culture keeps the result independent of the machine
            // culture, such as Turkish rules for the letter I.
            Title = decryptedLicenceParts[0]?.ToLower(new CultureInfo("en-us"));
            // A title made only of asterisks, such as "***", counts as empty.
            if (string.IsNullOrEmpty(Title?.Replace("*", "")))
                throw new LicenceException("Geçersiz lisans anahtarı.");
            DateTime validDate = DateTime.MinValue;
            // TryParse uses the current culture, so how the date text is read depends on the
            // machine's settings.
            if (!DateTime.TryParse(decryptedLicenceParts[1], out validDate))
                throw new LicenceException("Geçersiz lisans anahtarı.");
            LastValidDate = validDate;
            try
            {
                // Names are case-sensitive, and an unknown or empty segment, such as one from a
                // trailing ';', makes Enum.Parse throw. Distinct drops repeats, so "CAdES;CAdES"
                // yields one entry.
                AvailableLicenceModules = decryptedLicenceParts[2].Split(';').Select(x =>
                {
                    return (LicenceModules)Enum.Parse(typeof(LicenceModules),x);
                }).Distinct().ToArray();
            }
            catch
            {
                throw new LicenceException("Geçersiz lisans anahtarı.");
            }
        }

        internal void Check()
        {
            if (string.IsNullOrEmpty(licenceKey))
                throw new LicenceException("Lisans anahtarı [licence] gönderilmedi.");

            // Compared with today's date, so a licence whose last valid date is today still
            // passes.
            if (LastValidDate < DateTime.Today)
                throw new LicenceException("Lisans anahtarı süresi dolmuş.");
        }

        internal string Title { get; private set; }
        internal DateTime LastValidDate { get; private set; }
        internal LicenceModules[] AvailableLicenceModules { get; private set; }


        internal enum LicenceModules
        {
            All,
            CAdES,
            PAdES,
            XAdES,
            Validation
        }

        internal bool HasModuleLicence(LicenceModules module)
        {
            // A licence that lists All covers every module.
            return (AvailableLicenceModules.Contains(LicenceModules.All) || AvailableLicenceModules.Contains(module));
        }
    }

    public class LicenceException : Exception
    {
        public LicenceException(string message) : base(message)
        {
        }
    }
}
