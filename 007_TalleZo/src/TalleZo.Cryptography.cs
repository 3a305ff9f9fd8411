/*
 * Groups hashing and encryption helpers. ComputeHash appends a salt to the UTF-8 text, hashes it,
 * and returns base64 of the hash followed by the salt; VerifyHash splits that salt off using the
 * known hash length and recomputes. Crypt derives a Rijndael key and IV from a password and a
 * fixed salt, and EncryptData and DecryptData call it with a fixed password. GenerateRandomPwd
 * makes a short password together with its salted hash, and Md5 returns a base64 digest.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TalleZo
{
    internal static class Cryptography
    {
        public static string ComputeHash(string plainText,
                                  string hashAlgorithm,
                                  byte[] saltBytes)
        {
            // Without a salt, a random salt of 4 to 7 bytes is made (Next excludes its upper
            // bound) and filled with non-zero bytes.
            if (saltBytes == null)
            {
                var minSaltSize = 4;
                var maxSaltSize = 8;
                saltBytes = new byte[new Random().Next(minSaltSize, maxSaltSize)];
                var rng = new RNGCryptoServiceProvider();
                rng.GetNonZeroBytes(saltBytes);
            }
            // The hashed input is the UTF-8 text followed by the salt bytes.
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);
            byte[] plainTextWithSaltBytes =
              new byte[plainTextBytes.Length + saltBytes.Length];

            for (int i = 0; i < plainTextBytes.Length; i++)
                plainTextWithSaltBytes[i] = plainTextBytes[i];

            for (int i = 0; i < saltBytes.Length; i++)
                plainTextWithSaltBytes[plainTextBytes.Length + i] = saltBytes[i];

            HashAlgorithm hash;

            if (hashAlgorithm == null)
                hashAlgorithm = "";

            // Names are case-insensitive; null, "MD5" or any other unmatched name selects MD5.
            switch (hashAlgorithm.ToUpper())
            {
                case "SHA1":
                    hash = new SHA1Managed();
                    break;

                case "SHA256":
                    hash = new SHA256Managed();
                    break;

                case "SHA384":
                    hash = new SHA384Managed();
                    break;

                case "SHA512":
                    hash = new SHA512Managed();
                    break;

                default:
                    hash = new MD5CryptoServiceProvider();
                    break;
            }

            byte[] hashBytes = hash.ComputeHash(plainTextWithSaltBytes);

            // The output is the hash followed by the salt, base64 encoded: SHA256 with a 5-byte
            // salt gives 37 bytes, which is 52 base64 characters.
            byte[] hashWithSaltBytes = new byte[hashBytes.Length +
                                                saltBytes.Length];

            for (int i = 0; i < hashBytes.Length; i++)
                hashWithSaltBytes[i] = hashBytes[i];

            for (int i = 0; i < saltBytes.Length; i++)
                hashWithSaltBytes[hashBytes.Length + i] = saltBytes[i];

            return Convert.ToBase64String(hashWithSaltBytes);
        }
        public static bool VerifyHash(string plainText,
                                      string hashAlgorithm,
                                      string hashValue)
        {
            byte[] hashWithSaltBytes = Convert.FromBase64String(hashValue);

            if (hashAlgorithm == null)
                hashAlgorithm = "";

            int hashSizeInBits, hashSizeInBytes;
            // These sizes must match the algorithms chosen in ComputeHash, with 128 bits for the
            // MD5 default.
            switch (hashAlgorithm.ToUpper())
            {
                case "SHA1":
                    hashSizeInBits = 160;
                    break;

                case "SHA256":
                    hashSizeInBits = 256;
                    break;

                case "SHA384":
                    hashSizeInBits = 384;
                    break;

                case "SHA512":
                    hashSizeInBits = 512;
                    break;

                default:
                    hashSizeInBits = 128;
                    break;
            }

            // For example, SHA256 gives 32 bytes, so a 37-byte value yields a 5-byte salt read
            // from offset 32.
            hashSizeInBytes = hashSizeInBits / 8;

            // A value exactly the hash length yields an empty salt, which ComputeHash uses as is
            // instead of making a new one.
            if (hashWithSaltBytes.Length < hashSizeInBytes)
                return false;

            byte[] saltBytes = new byte[hashWithSaltBytes.Length -
                                        hashSizeInBytes];

            for (int i = 0; i < saltBytes.Length; i++)
                saltBytes[i] = hashWithSaltBytes[hashSizeInBytes + i];

            string expectedHashString =
                        ComputeHash(plainText, hashAlgorithm, saltBytes);

            // The whole base64 strings are compared, so both the hash and the salt must reproduce.
            return (hashValue == expectedHashString);
        }

        internal static string Crypt(string cryptData, string cryptPwd, CryptType cryptType)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes("CRYPT_SALT_PLACEHOLDER");
            // Successive GetBytes calls continue the derived stream, so the key is its first 32
            // bytes and the IV the next 16; the same password always gives the same key and IV.
            var password = new PasswordDeriveBytes(cryptPwd, saltBytes);

            //use Rijndael for encryption...
            var encAlgorithm = Rijndael.Create();

            encAlgorithm.Key = password.GetBytes(32);
            encAlgorithm.IV = password.GetBytes(16);

            try
            {
                using (ICryptoTransform cryptoTransform = cryptType == CryptType.Encrypt ? encAlgorithm.CreateEncryptor() : encAlgorithm.CreateDecryptor())
                {
                    using (MemoryStream encryptStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(encryptStream, cryptoTransform, CryptoStreamMode.Write))
                        {
                            byte[] bytes = null;
                            switch (cryptType)
                            {
                                case CryptType.Encrypt:
                                    // Plain text is encoded as UTF-16 before encryption, and
                                    // decrypted bytes are read back the same way.
                                    bytes = Encoding.Unicode.GetBytes(cryptData);
                                    break;

                                case CryptType.Decrypt:
                                    // Spaces are read as '+' before base64 decoding.
                                    bytes = Convert.FromBase64String(cryptData.Replace(" ", "+"));
                                    break;
                            }
                            cryptoStream.Write(bytes, 0, bytes.Length);
                            // Flushing the final block writes the padded last block, or strips the
                            // padding when decrypting, before the stream is read; without it the
                            // output would lack its last block.
                            cryptoStream.FlushFinalBlock();

                            switch (cryptType)
                            {
                                case CryptType.Encrypt:
                                    return Convert.ToBase64String(encryptStream.ToArray());

                                case CryptType.Decrypt:
                                    return Encoding.Unicode.GetString(encryptStream.ToArray());
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached after any exception, such as bad base64, a wrong password or null data, so
            // the caller gets null.
            return null;
        }

        public enum CryptType
        {
            Encrypt,
            Decrypt
        }

        /// <summary>
        ///     Belirlenen uzunlukta rasgele şifre oluşturur.
        /// </summary>
        public static string GenerateRandomPwd(out string hashedPwd)
        {
            //rasgele şifre oluştur.
            StringBuilder dizimDosyaAdi = new StringBuilder();
            using (var rGelen = new RNGCryptoServiceProvider())
            {
                // Six letters: 65 plus a value from 0 to 25 gives A to Z.
                for (int i = 0; i < 6; i++)
                {
                    char ch = Convert.ToChar(65 + NextRandom(rGelen, 26));
                    dizimDosyaAdi.Append(ch);
                }
                // A number from 10 to 98 follows, and the whole string is lowercased, for example
                // "kxqbta57".
                dizimDosyaAdi.Append(10 + NextRandom(rGelen, 89));
            }

            string plain = dizimDosyaAdi.ToString().ToLower();
            // "MD5" falls to the default branch of ComputeHash, with a fresh random salt.
            hashedPwd = ComputeHash(plain, "MD5", null);
            return plain;
        }

        private static int NextRandom(RNGCryptoServiceProvider rng, int maxExclusive)
        {
            byte[] buffer = new byte[4];
            rng.GetBytes(buffer);
            // A random 32-bit value reduced modulo maxExclusive gives 0 to maxExclusive - 1.
            return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxExclusive);
        }

        private static string CryptForField(string cryptData, CryptType cryptType)
        {
            // EncryptData and DecryptData share this fixed password, so values from EncryptData
            // decrypt with DecryptData.
            var pwd = "FIELD_CRYPT_PASSWORD_PLACEHOLDER";
            return Cryptography.Crypt(cryptData, pwd, cryptType);
        }

        public static string EncryptData(string data)
        {
            return CryptForField(data, CryptType.Encrypt);
        }

        public static string DecryptData(string data)
        {
            return CryptForField(data, CryptType.Decrypt);
        }
      
        public static string Md5(byte[] input)
        {
            // Null input gives null; otherwise the 16-byte digest comes back as 24 base64
            // characters.
            if (input == null)
            {
                return null;
            }
            return Convert.ToBase64String(MD5.Create().ComputeHash(input));
        }

        public static string Md5(string input)
        {
            // A null string makes GetBytes throw ArgumentNullException.
            return Md5(System.Text.Encoding.UTF8.GetBytes(input));
        }
    }
}
