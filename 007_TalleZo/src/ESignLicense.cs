/*
 * Loads the signing library's licence from an XML file, taken from the given path or else from the
 * default licence file location. The file stream is handed to LicenseUtil.
 */
using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.common.util;

namespace TalleZo
{
    class ESignLicense
    {
        internal static void SetLicence(string licencePath = null)
        {
            string path = new Requirements.LicenceFile().FileFullName;
            if (!string.IsNullOrEmpty(licencePath))
                path = licencePath;
            try
            {
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    LicenseUtil.setLicenseXml(stream);
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries the original
                // exception's text.
                throw new Exception("Lisans dosyası set edilirken hata -- " + ex);
            }
        }
    }
}
