using System.IO;
using System.Runtime.CompilerServices;
using tr.gov.galrebex.renvevik.esya.api.common.license;

[assembly: InternalsVisibleTo("Security.Tests")]

namespace tr.gov.galrebex.renvevik.esya.api.common.util
{
    /// <summary>
    /// Licence state of the API. No licence can be checked in this build (its format and keys are
    /// not available), so every licence handed in is refused unless the test project has already put
    /// the API in the licensed state, through the internal setLicensedForTests.
    /// </summary>
    public static class LicenseUtil
    {
        private static volatile bool sLicensed;

        /// <summary>
        /// Throws LicenseException: the licence cannot be checked, so it is not accepted; returns only
        /// when a test's own call has already put the API in the licensed state. The stream is left to the caller.
        /// </summary>
        public static void setLicenseXml(Stream aLicenseStream)
        {
            if (sLicensed)
                return;
            throw new LicenseException("Lisans doğrulanamadı: bu sürümde lisans kontrol edilemiyor, verilen lisans kabul edilmedi.");
        }

        /// <summary>
        /// Test-only entry into the licensed state (visible to Security.Tests alone).
        /// </summary>
        internal static void setLicensedForTests(bool aLicensed)
        {
            sLicensed = aLicensed;
        }

        /// <summary>
        /// For the guarded parts of the API: throws LicenseException unless the API is licensed.
        /// </summary>
        internal static void checkLicense()
        {
            if (!sLicensed)
                throw new LicenseException("Lisans yüklenmemiş.");
        }
    }
}
