/*
 * Static helpers for hashing, AES and DES/Triple-DES block encryption, and MAC computation over
 * byte arrays. Each cipher method configures a .NET SymmetricAlgorithm with no padding and runs
 * the whole input through TransformFinalBlock, so callers must pass whole blocks. RetailMacAES and
 * RetailMacDes first pad their input with PadData (0x80, then zeros) and then chain block
 * encryptions through AES_ECB or Des, XORing the blocks via Conversions. UnPadData strips that
 * padding again. Errors surface either as DalraraException, with codes listed in
 * CardErrorMessages, or as the library's own exceptions passed on by the catch blocks.
 */
using System;
using System.Security.Cryptography;

namespace WelroRix
{
    public class Crypto
    {
        /// <summary>
        /// Hash Islemi
        /// </summary>
        /// <param name="input">Hash hesaplanacak veri</param>
        /// <param name="alg">Hash Algoritması</param>
        /// <returns>Olusan hash değeri</returns>

        public static byte[] ComputeHashValue(byte[] input, String alg)
        {
            HashAlgorithm hashAlg = null;
            try
            {
                // Names are matched exactly and case-sensitively: only "SHA-1" (20-byte digest)
                // and "SHA-256" (32-byte digest) are accepted. Anything else, null included,
                // throws DalraraException(0x6A81), which CardErrorMessages maps to
                // "FONKSIYON_DESTEKLENMIYOR HATASI".
                if (alg == "SHA-1")
                {
                    hashAlg = new System.Security.Cryptography.SHA1CryptoServiceProvider();
                }
                else if (alg == "SHA-256")
                {
                    hashAlg = new SHA256Managed();
                }
                else
                {
                    throw new DalraraException(0x6A81);
                }
            }
            catch (Exception exp){
                throw exp;
            }
            // A null input makes ComputeHash throw ArgumentNullException.
            return hashAlg.ComputeHash(input);

        }

        /// <summary>
        /// AES-ECB ile sifreleme veya cozme islemi
        /// </summary>
        /// <param name="key">AES CryptoKey</param>
        /// <param name="data">Sifrelenecek veya cozulecek veri</param>
        /// <param name="encrypt">True ise sifreleme, False ise cozme</param>
        /// <returns>Sonuc</returns>
        public static byte[] AES_ECB(byte[] key, byte[] data, bool encrypt)
        {

            byte[] result = null;
            try
            {
                // The null check runs before any key setup, so a missing argument is reported as
                // 0x2000, which CardErrorMessages names "DLL_NULL_POINTER HATASI".
                if ((key == null) || (data == null))
                {
                    throw new DalraraException(0x2000);
                }

                ICryptoTransform crypt = null;
                // RijndaelManaged keeps its default 128-bit block, so this is AES. Its Key setter
                // rejects any key length other than 16, 24 or 32 bytes.
                RijndaelManaged asm = new RijndaelManaged();
                asm.Key = key;
                // With PaddingMode.None, TransformFinalBlock throws CryptographicException unless
                // data.Length is a multiple of 16, and the output is as long as the input: 32
                // bytes in give 32 bytes out.
                asm.Padding = System.Security.Cryptography.PaddingMode.None;
                asm.Mode = CipherMode.ECB;

                if (encrypt == true)
                {
                    crypt = asm.CreateEncryptor();
                }
                else
                {
                    crypt = asm.CreateDecryptor();
                }
                result = crypt.TransformFinalBlock(data, 0, data.Length);

            }
            catch (Exception exp)
            {
                throw exp;
            }
            return result;

        }
        /// <summary>
        /// AES-CBC ile sifreleme veya cozme islemi
        /// </summary>
        /// <param name="key">AES CryptoKey</param>
        /// <param name="IV">Init Vector</param>
        /// <param name="data">Sifrelenecek veya cozulecek veri</param>
        /// <param name="encrypt">True ise sifreleme, False ise cozme</param>
        /// <returns>Sonuc</returns>
        public static byte[] AES_CBC(byte[] key, byte[] IV, byte[] data, bool encrypt)
        {
            byte[] result = null;
            try
            {
                // Same null rule as AES_ECB, with IV checked as well.
                if ((key == null) || (data == null) || (IV == null))
                {
                    throw new DalraraException(0x2000);
                }

                ICryptoTransform crypt = null;
                RijndaelManaged asm = new RijndaelManaged();
                asm.Key = key;
                asm.Padding = System.Security.Cryptography.PaddingMode.None;
                asm.Mode = CipherMode.CBC;
                // The IV must be exactly 16 bytes. Each call starts a new chain from it, so no
                // state carries over between calls.
                asm.IV = IV;
                if (encrypt == true)
					                {
                    crypt = asm.CreateEncryptor();
                }
                else
                {
                    crypt = asm.CreateDecryptor();
                }
                result = crypt.TransformFinalBlock(data, 0, data.Length);

            }
            catch (Exception exp)
            {
                throw exp;
            }
            return result;
        }

        /// <summary>
		/// Retail MAC AES olarak CBC-MAC or CMAC
		/// </summary>
		/// <param name="inputMessage">İmzalanacak data length(input) % 16 == 0 olmalı</param>
		/// <param name="keyBytes">Imza algoritması icin AES anahtarı</param>
		/// <returns>İmza değeri</returns>
		public static byte[] RetailMacAES(byte[] inputMessage, byte[] keyBytes)
		{
		    // PadData always appends at least one byte. A 20-byte input becomes 32 bytes (0x80 at
		    // index 20, zeros after it), and a 16-byte input also becomes 32. x is then the number
		    // of 16-byte blocks, 2 in both cases.
		    byte[] mac = new byte[16];byte[] paddedMessage = PadData(inputMessage, 16);
		    byte[] zero16bytes = new byte[16];
		    int x = paddedMessage.Length / 16;
		    byte[] temp, subKey, subKey1, subKey2, lastMsgBlock;
		    // temp is the AES encryption of a zero block under keyBytes, and subKey1 is derived
		    // from it.
		    temp = AES_ECB(keyBytes, zero16bytes, true);
            // generating sub keys
		    if ((temp[0] & 0x80) == 0x0)
			{
				subKey1 = Conversions.MultiplyBy2(temp);
			}
		    else
			{
				temp = Conversions.MultiplyBy2(temp);
				zero16bytes[15] = 0x87;
				subKey1 = Conversions.XOR(temp, zero16bytes);
			}
		    subKey2 = new byte[16];
		    // Only the last padded block is masked: it is XORed with subKey1 and written back into
		    // paddedMessage. subKey2 is just scratch space holding that block.
		    Array.Copy(paddedMessage, paddedMessage.Length - 16, subKey2, 0, 16);
		    subKey2 = Conversions.XOR(subKey1, subKey2);
		    Array.Copy(subKey2, 0, paddedMessage, paddedMessage.Length - 16, 16);
		    // CBC chaining from a zero start: each block is XORed with the running mac and
		    // encrypted with AES_ECB, so the result is the last 16-byte ciphertext block.
		    for (int i = 0; i < x; i++)
			{
				subKey = new byte[16];
				lastMsgBlock = new byte[16];
				Array.Copy(paddedMessage, (i * 16), subKey, 0, 16);
				lastMsgBlock = Conversions.XOR(mac, subKey);
				mac = AES_ECB(keyBytes, lastMsgBlock, true);
			}
		    return mac;
		}

		/// <summary>
		/// ECB/CBC Triple Des Algoritmasıyla Şifreleme/Sifre Acma
		/// </summary>
		/// <param name="keysABA">Anahtar</param>
		/// <param name="data">Şifrelenecek Data</param>
		/// <param name="isECB">Mod</param>
		/// <param name="encrypt">Şifreleme/Sifre Acma</param>
		/// <returns></returns>

		public static byte[] TriDes(byte[] keysABA, byte[] data, bool isECB, bool encrypt)
		{
            byte[] result = null;
            try
            {
                ICryptoTransform crypt = null;
                // There is no null check here, so a null key or null data fails inside the library
                // rather than as a DalraraException. The Key setter accepts 16- or 24-byte keys.
                SymmetricAlgorithm asm = new TripleDESCryptoServiceProvider();
                asm.Padding = System.Security.Cryptography.PaddingMode.None;

                asm.Key = keysABA;
                if (isECB == true)
                {
                    asm.Mode = CipherMode.ECB;
                }
                else
                {
                    asm.Mode = CipherMode.CBC;
                    // CBC always starts from eight zero bytes, so the same key and data always
                    // give the same output. In either mode, data must be a multiple of 8 bytes.
                    asm.IV = new byte[8];
                }
                if (encrypt == true)
                {
                    crypt = asm.CreateEncryptor();
                }
                else
                {
                    crypt = asm.CreateDecryptor();
                }
                result = crypt.TransformFinalBlock(data, 0, data.Length);

            }
            catch (Exception exp)
            {
                throw exp;
            }
            return result;
		}

		/// <summary>
		/// ECB Des Algoritmasıyla Şifreleme/Sifre Acma
		/// </summary>
		/// <param name="keyA">Anahtar</param>
		/// <param name="data">Şifrelenecek Data</param>
		/// <param name="encrypt">Şifreleme/Sifre Acma</param>
		/// <returns></returns>

		public static byte[] Des(byte[] keyA, byte[] data, bool encrypt)
		{
            byte[] result = null;
            try
            {
                ICryptoTransform crypt = null;
                // Single DES in ECB with an 8-byte key. RetailMacDes calls this once per block and
                // twice more at the end.
                SymmetricAlgorithm asm = new DESCryptoServiceProvider();
                asm.Padding = System.Security.Cryptography.PaddingMode.None;

                asm.Key = keyA;
                asm.Mode = CipherMode.ECB;

                if (encrypt == true)
                {
                    crypt = asm.CreateEncryptor();
                }
                else
                {
                    crypt = asm.CreateDecryptor();
                }
                result = crypt.TransformFinalBlock(data, 0, data.Length);

            }
            catch (Exception exp)
            {
                throw exp;
            }
            return result;
		}

		/// <summary>
		/// Retail MAC DES olarak CBC-MAC
		/// </summary>
		/// <param name="inData">İmzalanacak data length(inData) % 8 == 0 olmalı</param>
		/// <param name="keyBytes">Imza algoritması icin DES key</param>
		/// <returns>DES imza değeri</returns>
		public static byte[] RetailMacDes(byte[] inData, byte[] keyBytes)
		{
            // keyBytes must hold at least 16 bytes: keyA takes bytes 0-7 and keyB takes bytes
            // 8-15. A shorter array makes Array.Copy throw.
            byte[] keyA = new byte[8];
            byte[] keyB = new byte[8];
		    byte[] mac = new byte[8];
		    byte[] paddedMessage;
		    Array.Copy(keyBytes, 0, keyA, 0, 8);
		    Array.Copy(keyBytes, 8, keyB, 0, 8);
		    // Padding always adds 1 to 8 bytes, so 8 bytes in become 16.
		    paddedMessage = PadData(inData, 8);
		    // Single-DES CBC chain under keyA, starting from an all-zero mac.
		    for (int i = 0; i < paddedMessage.Length / 8; ++i)
			{
				{
                    byte[] currentBlock = new byte[8]; byte[] toBeSent = new byte[8];
				    Array.Copy(paddedMessage, i * 8, currentBlock, 0, 8);
				    toBeSent = Conversions.XOR(mac, currentBlock);
				    mac = Des(keyA, toBeSent,true);
				}
			}
		    // Final step: the chain output is decrypted with keyB and then encrypted with keyA, so
		    // both key halves shape the 8-byte result.
		    byte[] macA=Des(keyB, mac, false);
		    mac = Des(keyA, macA, true);

		    return mac;
		}

        /// <summary>
        /// Girilen veriyi blocklen degerine tamamlar
        /// </summary>
        /// <param name="unpadded">blocklen a tamamlanacak veri</param>
        /// <param name="blockLen">tamamlanacak blok uzunlugu</param>
        /// <returns></returns>
        ///
        public static byte[] PadData(byte[] unpadded, int blockLen)
        {
            // Length is rounded up to the next multiple of blockLen, always past the input: 5
            // bytes with blockLen 8 give 8, 8 bytes give 16, and an empty array gives blockLen
            // bytes holding 0x80 and then zeros. A blockLen of 0 throws DivideByZeroException.
            byte[] padded = new byte[(unpadded.Length + (blockLen - (unpadded.Length % blockLen)))];
            Array.Copy(unpadded, 0, padded, 0, unpadded.Length);
            padded[unpadded.Length] = (byte)0x80;
            for (int j = 0; j < (padded.Length - (unpadded.Length) - 1); j++)
                padded[(unpadded.Length + 1) + j] = (byte)0x00;
            return padded;
        }
        
        /// <summary>
        /// Scans back from the end over zero bytes, looking for the 0x80 marker that PadData
        /// writes. For {0x41,0x80,0x00,0x00} the scan stops at index 1 and returns {0x41}. A last
        /// byte of 0x80 is stripped directly. With no marker, as in {0x41,0x00}, a full copy is
        /// returned. An empty array throws IndexOutOfRangeException.
        /// </summary>
        public static byte[] UnPadData(byte[] padded) {
        	byte[] res = null;
        	int index = padded.Length - 1;
        	while (index > 0 && padded[index] == 0) {
        		--index;
        		if (padded[index] == ((byte) 0x80)) {
        			break;
        		}
        	}
        	// The marker test is repeated after the loop because the loop also ends on reaching
        	// index 0 or a nonzero byte that is not 0x80.
        	if (((int) padded[index]) == 128) {
        		res = new byte[index];
        		Array.Copy(padded, 0, res, 0, index);
        		
        	} else {
        		res = new byte[padded.Length];
        		Array.Copy(padded, 0, res, 0, padded.Length);
        	}	
        	return res;
        }

    }
}
