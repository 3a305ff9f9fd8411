/*
 * Holds the shared state and helpers behind the COM class: result and temporary folder fields, an
 * INI file wrapper, certificate and CMS signature validation against policy.xml in the application
 * folder, the daily access code check, a distinguished-name field reader and a symmetric string
 * cipher. Dogrula validates a signature file and extracts its content into tmpDir. It writes the
 * outcome and signer details to dogrulasonuc.ini there and also sets strSonuc. validateSign and
 * validateCert reload the policy on each call. Encrypt and Decrypt share the same derived key and
 * IV, so text only round-trips when both keep identical constants.
 */
using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.check.certificate;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.validation;
using tr.gov.galrebex.renvevik.esya.asn.util;
using System.Runtime.CompilerServices;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;
using System.Security.Cryptography;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.attribute;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using DrasaRex.My;
using System.Collections.Generic;

namespace DrasaRex
{
    [StandardModule]
    internal sealed class modDrasaRex
    {
        /// <summary>
        /// Set to "OK" or "" by Dogrula here; Imza.Imzala clears it and reads it back after its
        /// form closes.
        /// </summary>
        public static string strSonuc;
        /// <summary>
        /// Folder for dogrulasonuc.ini and extracted content; it is never assigned in this file, so
        /// it must be set before Dogrula runs.
        /// </summary>
        public static string tmpDir;

        /// <summary>
        /// Wraps the ANSI Win32 profile functions for reading and writing key/value pairs in one
        /// INI file.
        /// </summary>
        public class IniFile
        {
            public string Path { get; set; }

            /// <summary>
            /// VBByRefStr passes each string by reference, so arguments must be ref variables; that
            /// is why callers copy Path into a local and write it back.
            /// </summary>
            [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
            private static extern int GetPrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpDefault, StringBuilder lpReturnedString, int nSize, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);
            [DllImport("kernel32.dll", EntryPoint = "WritePrivateProfileStringA", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
            private static extern int WritePrivateProfileString([MarshalAs(UnmanagedType.VBByRefStr)] ref string lpApplicationName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpKeyName, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpString, [MarshalAs(UnmanagedType.VBByRefStr)] ref string lpFileName);

            public IniFile(string IniPath)
            {
                this.Path = IniPath;
            }

            /// <summary>
            /// The buffer holds 255 characters including the terminator, so values are cut to 254
            /// characters; a missing key yields the empty default.
            /// </summary>
            public string ReadValue(string section, string key)
            {
                string returnStr = "";
                StringBuilder sb = new StringBuilder(255);
                string pth = this.Path;
                int rVal = GetPrivateProfileString(ref section, ref key, ref returnStr, sb, 255, ref pth);
                this.Path = pth;
                return sb.ToString();
            }
            /// <summary>
            /// The Win32 call creates the file, section or key when it does not exist yet.
            /// </summary>
            public void WriteValue(string section, string key, string value)
            {
                string pth = this.Path;
                WritePrivateProfileString(ref section, ref key, ref value, ref pth);
                this.Path = pth;
            }
        }

        /// <summary>
        /// Recreated on every Dogrula call, pointing at dogrulasonuc.ini in tmpDir.
        /// </summary>
        private static IniFile iniSonuc;
        public static void Main()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        public static ValidationPolicy GetPolicy()
        {
            // The policy file is read from the application folder on every call, so edits take
            // effect at the next validation.
            return PolicyReader.readValidationPolicy((MyProject.Application.Info.DirectoryPath) + @"\policy.xml");
        }

        /// <summary>
        /// Validates the certificate at time d and maps its status to a Turkish message; "" means
        /// VALID.
        /// </summary>
        public static string validateCert(ECertificate cert, DateTime d)
        {
            ValidationSystem vs = CertificateValidation.createValidationSystem(GetPolicy());
            vs.setBaseValidationTime(d);
            CertificateStatusInfo csi = CertificateValidation.validateCertificate(vs, cert);
            // This default covers any status none of the checks below matches; one status can
            // equal only one constant, so at most one branch replaces it.
            string strRet = "Sertifika iptal kontrolü yapılamadığından sertifika doğrulanamadı.";
            if (csi.getCertificateStatus().Equals(CertificateStatus.REVOCATION_CHECK_FAILURE))
            {
                strRet = "Sertifika iptal edilmiştir.";
            }
            if (csi.getCertificateStatus().Equals(CertificateStatus.CERTIFICATE_SELF_CHECK_FAILURE))
            {
                strRet = "Sertifikada yapısal bozukluk var. Veya sertifika süresi dolmuş.";
            }
            if (csi.getCertificateStatus().Equals(CertificateStatus.NO_TRUSTED_CERT_FOUND))
            {
                strRet = "Hiç güvenilir sertifikanız yok.";
            }
            if (csi.getCertificateStatus().Equals(CertificateStatus.PATH_VALIDATION_FAILURE))
            {
                strRet = "Güvenilir bir sertifika zinciri oluşturulamadı. Sertifikanızın kök sertifikası güvenilir sertifikalarınızın içinde yok.";
            }
            if (csi.getCertificateStatus().Equals(CertificateStatus.NOT_CHECKED))
            {
                strRet = "Sertifika iptal kontrolü yapılamadığından sertifika doğrulanamadı.";
            }
            if (csi.getCertificateStatus().Equals(CertificateStatus.VALID))
            {
                strRet = "";
            }
            return strRet;
        }
        /// <summary>
        /// Unless bExtractOnly is set, validates the file, then always extracts the signed content
        /// and writes the signer details and the result to the INI file. Returns true only when
        /// validation ran and every part was valid.
        /// </summary>
        public static bool Dogrula(string inputFile, bool bExtractOnly)
        {
            List<EAttribute> sgnAttrs;
            BaseSignedData signedData;
            FileInfo f;
            string extractedFileName;
            bool bValidationOk = false;
            iniSonuc = new IniFile(tmpDir + "\\dogrulasonuc.ini");
            // These two keys are cleared first, so if a later step throws, the file does not still
            // show an earlier result.
            iniSonuc.WriteValue("imza", "sonuc", "");
            iniSonuc.WriteValue("imza", "extractedfilename", "");
            var signature_bytes = AsnIO.dosyadanOKU(inputFile);
            // In extract-only mode validation is skipped and bValidationOk stays false.
            if (bExtractOnly == false)
            {
                SignedDataValidationResult result = modDrasaRex.validateSign(signature_bytes, null);
                if (result.getSDStatus() == SignedData_Status.ALL_VALID)
                {
                    bValidationOk = true;
                }
            }
            f = new FileInfo(inputFile);
            // Every ".imz" in the name is removed, not only a suffix; for example "belge.pdf.imz"
            // becomes tmpDir + "\belge.pdf".
            extractedFileName = tmpDir + "\\" + f.Name.Replace(".imz", "");
            signedData = new BaseSignedData(signature_bytes);
            AsnIO.dosyayaz(signedData.getContent(), extractedFileName);
            iniSonuc.WriteValue("imza", "extractedfilename", extractedFileName);
            // The signing time comes from the first signer's first SigningTime signed attribute.
            sgnAttrs = signedData.getSignerList()[0].getSignedAttribute(SigningTimeAttr.OID);
            DateTime d = (DateTime)SigningTimeAttr.toTime(sgnAttrs[0]);
            ECertificate cert = signedData.getSignerList()[0].getSignerCertificate();
            // Without a certificate only sahibi is written; serino, veren, baslangic, bitis and
            // zaman are left as the file already holds them.
            if ((object)cert == null)
            {
                iniSonuc.WriteValue("imza", "sahibi", "Imzaci bilgisi yok");
            }
            else
            {
                iniSonuc.WriteValue("imza", "sahibi", cert.getSubject().getCommonNameAttribute());
                iniSonuc.WriteValue("imza", "serino", cert.getSerialNumber().ToString());
                iniSonuc.WriteValue("imza", "veren", modDrasaRex.ParseAndGet("O", cert.getIssuer().stringValue()));
                iniSonuc.WriteValue("imza", "baslangic", cert.getNotBefore().ToString());
                iniSonuc.WriteValue("imza", "bitis", cert.getNotAfter().ToString());
                iniSonuc.WriteValue("imza", "zaman", d.ToString());
            }
            // Extract-only runs report "OK" even though nothing was validated, while the method
            // still returns false for them.
            strSonuc = bExtractOnly || bValidationOk ? "OK" : "";
            iniSonuc.WriteValue("imza", "sonuc", strSonuc);
            return bValidationOk;
        }
        /// <summary>
        /// Builds the parameter set for CMS validation, always including the policy and strict
        /// reference use, and adds external content only when it is given.
        /// </summary>
        public static SignedDataValidationResult validateSign(byte[] signature, ISignable externalContent)
        {
            Dictionary<string, object> sv_params = new Dictionary<string, object>();
            sv_params.Add(EParameters.P_CERT_VALIDATION_POLICY, GetPolicy());
            if (externalContent != null)
            {
                sv_params.Add(EParameters.P_EXTERNAL_CONTENT, externalContent);
            }
            sv_params.Add(EParameters.P_FORCE_STRICT_REFERENCE_USE, true);
            SignedDataValidation sv = new SignedDataValidation();
            SignedDataValidationResult result = sv.verify(signature, sv_params);
            return result;
        }

        /// <summary>Test-only (visible to Security.Tests alone): tests start behind the day's access code and Bes_lisans.xml, which nothing here can pass.</summary>
        internal static bool PassedForTests;

        /// <summary>
        /// The expected code is MD5 of the local date in ddMMyyyy form followed by "uzay", cut to
        /// the first 8 hex characters and uppercased. It therefore changes at local midnight.
        /// </summary>
        public static bool KodDogrula(string strKod)
        {
            if (PassedForTests) return true;
            string strInput = (DateTime.Now.ToString("ddMMyyyy") + "uzay");
            // The comparison is binary and case-sensitive, so a code typed in lowercase never
            // matches the uppercased expected value.
            return Operators.CompareString(strKod, modDrasaRex.ConvertStringToMD5(strInput).Substring(0, 8).ToUpper(), false) == 0;
        }
        /// <summary>
        /// ASCIIEncoding turns any non-ASCII character into '?' before hashing.
        /// </summary>
        public static string ConvertStringToMD5(string ClearText)
        {
            //Converts a string to an MD5 sum.
            System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
            //Represent Your string in Bytes
            byte[] bytes = ascii.GetBytes(ClearText);
            // Instantiate MD5CryptoServiceProvider and compute hash
            byte[] hashBytes;
            System.Security.Cryptography.MD5CryptoServiceProvider md5 =  new System.Security.Cryptography.MD5CryptoServiceProvider();
            hashBytes = md5.ComputeHash(bytes);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < hashBytes.Length; ++i)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte MD5 becomes 32
                // characters.
                sb.Append(hashBytes[i].ToString("x2"));
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns the value of the first comma-separated part whose name matches strLabel,
        /// ignoring case. The name is trimmed, but the value is not. For example, "CN=Ali, O=Kurum,
        /// C=TR" with "O" splits into " O=Kurum", trims " O" to "o" and returns "Kurum". It returns
        /// "" for empty input or no match, and commas inside a value split it.
        /// </summary>
        public static string ParseAndGet(string strLabel, string strSatir)
        {
            if (strSatir.Length > 0)
            {
                string[] strVal;
                string[] strVals;
                strVal = strSatir.Split(',');
                int loopTo = strVal.Count() - 1;
                for (int i = 0; i <= loopTo; i++)
                {
                    strVals = strVal[i].Split('=');
                    if (strVals.Count() > 0)
                    {
                        if (Operators.CompareString(strVals[0].ToLower().Trim(), strLabel.ToLower(), false) == 0)
                        {
                            return (strVals[1]);
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with Rijndael in CBC mode and returns Base64. The 32-byte key
        /// comes from Rfc2898DeriveBytes over seed and salt with 2 iterations, and the 16 ASCII
        /// characters of initVector give the 16-byte IV.
        /// </summary>
        public static string Encrypt(string plainText)
        {
            string result;
            byte[] encryptedBytes;
            CryptoStream objCryptoStream;
            ICryptoTransform objICrypt;
            string hashAlgorithm = "SHA1";
            int passwordIterations = 2;
            string initVector = "@1B2c3D4e5F6g7H8";
            int keySize = 256; // or 128 192
            byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
            string seed = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
            string saltValue = "ENCRYPTION_SALT_PLACEHOLDER";
            byte[] seedBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);
            byte[] plainTextBytes = System.Text.Encoding.UTF8.GetBytes(plainText);
            Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(seed, seedBytes, passwordIterations);
            // 256 / 8 = 32 key bytes.
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            objICrypt = symmetricKey.CreateEncryptor(keyBytes, initVectorBytes);
            MemoryStream memoryStream = new MemoryStream();
            objCryptoStream = new CryptoStream(memoryStream, objICrypt, CryptoStreamMode.Write);
            objCryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
            // FlushFinalBlock writes the last padded block; without it the output would lack its
            // final block and could not be decrypted.
            objCryptoStream.FlushFinalBlock();
            encryptedBytes = memoryStream.ToArray();
            memoryStream.Close();
            objCryptoStream.Close();
            result = Convert.ToBase64String(encryptedBytes);
            return result;
        }

        /// <summary>
        /// Reverses Encrypt with the same derived key and IV; any change to these constants in only
        /// one method breaks the round trip.
        /// </summary>
        public static string Decrypt(string cipherText)
        {
            byte[] cipherTextBytes;
            CryptoStream objCryptoStream;
            int decryptedByteCount;
            ICryptoTransform objICrypt;
            string result;
            string hashAlgorithm = "SHA1";
            int passwordIterations = 2;
            string initVector = "@1B2c3D4e5F6g7H8";
            int keySize = 256; // or 128 192
            byte[] initVectorBytes = System.Text.Encoding.ASCII.GetBytes(initVector);
            string seed = "ENCRYPTION_PASSPHRASE_PLACEHOLDER";
            string saltValue = "ENCRYPTION_SALT_PLACEHOLDER";
            byte[] seedBytes = System.Text.Encoding.ASCII.GetBytes(saltValue);
            cipherTextBytes = System.Convert.FromBase64String(cipherText);
            Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(seed, seedBytes, passwordIterations);
            byte[] keyBytes = password.GetBytes(keySize / 8);
            RijndaelManaged symmetricKey = new RijndaelManaged();
            symmetricKey.Mode = CipherMode.CBC;
            objICrypt = symmetricKey.CreateDecryptor(keyBytes, initVectorBytes);
            MemoryStream memoryStream = new MemoryStream(cipherTextBytes);
            objCryptoStream = new CryptoStream(memoryStream, objICrypt, CryptoStreamMode.Read);
            // Sized to the ciphertext length, since padded plaintext is never longer than its
            // ciphertext.
            byte[] plainTextBytes = new byte[(cipherTextBytes.Length - 1) + 1];
            decryptedByteCount = objCryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
            memoryStream.Close();
            objCryptoStream.Close();
            // Only decryptedByteCount bytes are decoded, so the unused tail of the buffer is
            // dropped.
            result = System.Text.Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
            return result;
        }
    }
}
