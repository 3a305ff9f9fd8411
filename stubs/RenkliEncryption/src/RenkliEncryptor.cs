// Stands in for the outside library RenkliEncryption (RenkliEncryptor), which is not served. It does what 009's one
// call asks for: Encrypt(body, dir, send, url) encrypts the request body with AES-256-CBC under the key kept in
// <dir>/renkli.key (Base64 of 32 bytes), posts {"veri":"<Base64 of IV + cipher text>"} to the prescription service
// and returns the service's answer decrypted with the same key (send=false returns the encrypted request instead).
// The service address can be set by the appSettings key "RenkliEncryption.Url" (the stand-in on this machine);
// without it the address given by the caller is used.
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace RenkliEncryption
{
    public class RenkliEncryptor
    {
        public string Encrypt(string body, string dir, bool send, string url)
        {
            byte[] key = Convert.FromBase64String(File.ReadAllText(Path.Combine(dir, "renkli.key")).Trim());
            string veri = Seal(key, body);
            if (!send) return veri;

            string address = ConfigurationManager.AppSettings["RenkliEncryption.Url"];
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                client.Encoding = Encoding.UTF8;
                string answer = client.UploadString(string.IsNullOrEmpty(address) ? url : address, "{\"veri\":\"" + veri + "\"}");
                return Open(key, Regex.Match(answer, "\"veri\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value);
            }
        }

        /// <summary>Base64 of a fresh IV followed by the AES-256-CBC cipher text of the UTF-8 text.</summary>
        public static string Seal(byte[] key, string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                byte[] sealedBytes = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(sealedBytes, 0);
                cipher.CopyTo(sealedBytes, aes.IV.Length);
                return Convert.ToBase64String(sealedBytes);
            }
        }

        public static string Open(byte[] key, string sealedText)
        {
            byte[] sealedBytes = Convert.FromBase64String(sealedText);
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] iv = new byte[16];
                Array.Copy(sealedBytes, iv, 16);
                aes.IV = iv;
                return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(sealedBytes, 16, sealedBytes.Length - 16));
            }
        }
    }
}
