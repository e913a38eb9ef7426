/*
 * Offers two symmetric string ciphers that produce and accept Base64 text. The AES pair takes the
 * key and IV as UTF-8 strings and encrypts the UTF-16 bytes of the data. The TripleDES pair, used
 * by PTCore, hashes the key string with MD5 into a 16-byte key and encrypts UTF-8 bytes in ECB
 * mode. Output of one pair cannot be decrypted by the other because the algorithm and text
 * encoding both differ.
 */
using System;
using System.Security.Cryptography;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    internal static class PEncryptionManager
    {
        /// <summary>
        /// The IV string must encode to 16 UTF-8 bytes to match the 128-bit block. The key must
        /// encode to a legal AES size, such as 16 bytes. Otherwise the setter throws
        /// CryptographicException. Data is UTF-16, so "ab" becomes 4 bytes, padded to one 16-byte
        /// block.
        /// </summary>
        public static string EncryptStringAES(string aesKey, string aesIV, string data)
        {
            var aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128; // 128
            aes.KeySize = 128; // 128
            aes.IV = System.Text.Encoding.UTF8.GetBytes(aesIV);
            aes.Key = System.Text.Encoding.UTF8.GetBytes(aesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            var toEncryptArray = System.Text.Encoding.Unicode.GetBytes(data);
            using (var cTransform = aes.CreateEncryptor())
            {
                var resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Convert.ToBase64String(resultArray);
            }
        }

        /// <summary>
        /// Needs the same key and IV strings used to encrypt. A wrong key usually fails the PKCS7
        /// padding check with CryptographicException, and invalid Base64 throws FormatException.
        /// </summary>
        public static string DecryptStringAES(string aesKey, string aesIV, string encryptedData)
        {
            var aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128; // 128
            aes.KeySize = 128; // 128
            aes.IV = System.Text.Encoding.UTF8.GetBytes(aesIV);
            aes.Key = System.Text.Encoding.UTF8.GetBytes(aesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            var toDecryptArray = Convert.FromBase64String(encryptedData);
            using (var cTransform = aes.CreateDecryptor())
            {
                var resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                return System.Text.Encoding.Unicode.GetString(resultArray);
            }
        }

        /// <summary>
        /// MD5 produces 16 bytes, which TripleDES accepts as a two-key key. ECB uses no IV, so the
        /// same string under the same key always gives the same output. A null key throws.
        /// </summary>
        private static void PrepareEncryption(string userProvidedKey, TripleDESCryptoServiceProvider tripleDES, MD5CryptoServiceProvider md5)
        {
            string transientKey = userProvidedKey;

            var decodeKey = System.Text.Encoding.UTF8.GetBytes(transientKey.ToCharArray());
            var finalKey = md5.ComputeHash(decodeKey);
            tripleDES.Key = finalKey;
            tripleDES.Mode = CipherMode.ECB;
            tripleDES.Padding = PaddingMode.PKCS7;
        }

        /// <summary>
        /// Both providers are cleared in the finally block even if encryption throws. Empty data
        /// still produces one padded 8-byte block, which is 12 Base64 characters.
        /// </summary>
        public static string EncryptString(string key, string data)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
             MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider() ;

            PrepareEncryption(key, tripleDES, md5);

            var toEncryptArray = System.Text.Encoding.UTF8.GetBytes(data);
            byte[] resultArray;
            try
            {
                 ICryptoTransform cTransform = tripleDES.CreateEncryptor();
                 resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            }
            finally
            {
                tripleDES.Clear();
                md5.Clear();
            }

            return Convert.ToBase64String(resultArray);
        }

        /// <summary>
        /// Input that decodes to zero bytes, such as an empty string, returns String.Empty without
        /// decrypting. A wrong key typically throws CryptographicException from the padding check.
        /// </summary>
        public static string DecryptString(string key, string encryptedData)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
            PrepareEncryption(key, tripleDES, md5);

            var toDecryptArray = Convert.FromBase64String(encryptedData);

            try
            {
                byte[] resultArray;
                ICryptoTransform cTransform = tripleDES.CreateDecryptor();
                if (toDecryptArray.Length > 0)
                {
                    resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
                    return System.Text.Encoding.UTF8.GetString(resultArray);
                }
            }
            finally
            {
                tripleDES.Clear();
                md5.Clear();
            }
            return String.Empty;
        }
    }
}
