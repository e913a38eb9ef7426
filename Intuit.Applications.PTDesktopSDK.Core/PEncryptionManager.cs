/*
 * Offers two independent pairs of string ciphers that return or accept base64 text: AES-CBC with a
 * caller-supplied key and IV, and TripleDES-ECB keyed by the MD5 digest of a passphrase. The pairs
 * also use different text encodings, UTF-16 for AES and UTF-8 for TripleDES, so data must be
 * decrypted with the partner of the method that encrypted it.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    static internal class PEncryptionManager
    {
        public static string EncryptStringAES(string aesKey, string aesIV, string data)
        {
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            // The strings are UTF-8 encoded. The IV must come to exactly 16 bytes and the key to
            // 16, 24 or 32 bytes, or the setter throws.
            aes.IV = Encoding.UTF8.GetBytes(aesIV);
            aes.Key = Encoding.UTF8.GetBytes(aesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            // UTF-16 doubles the bytes: "ab" becomes 4 bytes, PKCS7 pads that to one 16-byte
            // block, and the result is 24 base64 characters.
            byte[] toEncrypt = Encoding.Unicode.GetBytes(data);

            using (var encryptTranform = aes.CreateEncryptor())
            {
                byte[] cipherBytes = encryptTranform.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);

                return Convert.ToBase64String(cipherBytes);
            }   
        }

        public static string DecryptStringAES(string aesKey, string aesIV, string encryptedData)
        {
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.IV = Encoding.UTF8.GetBytes(aesIV);
            aes.Key = Encoding.UTF8.GetBytes(aesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            byte[] encryptedArray = Convert.FromBase64String(encryptedData);

            using (var decryptTranform = aes.CreateDecryptor())
            {
                byte[] encrytedStuff = decryptTranform.TransformFinalBlock(encryptedArray, 0, encryptedArray.Length);

                return Encoding.Unicode.GetString(encrytedStuff);
            }
        }

        /// <summary>
        /// The 16-byte MD5 digest serves as a two-key TripleDES key. ECB mode uses no IV, so only
        /// the passphrase has to match between encrypt and decrypt.
        /// </summary>
        static private void PrepareEncryption(string userProvidedKey, TripleDESCryptoServiceProvider tripleDES, MD5CryptoServiceProvider md5)
        {
            // use md5 hash of generated key
            string key64bit = userProvidedKey;
            // ASCIIEncoding.UTF8 is the inherited static Encoding.UTF8, so this encoding is UTF-8,
            // not ASCII.
            byte[] tripDESKey = ASCIIEncoding.UTF8.GetBytes(key64bit.ToCharArray());

            byte[] hashedKey = md5.ComputeHash(tripDESKey);

            tripleDES.Key = hashedKey;
            tripleDES.Mode = CipherMode.ECB;
            tripleDES.Padding = PaddingMode.PKCS7;
        }

        static public string EncryptString(string key, string data)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            PrepareEncryption(key, tripleDES, md5);
            byte[] toEncrypt = ASCIIEncoding.UTF8.GetBytes(data);

            byte[] encryptedData;

            try
            {
                ICryptoTransform encryptTranform = tripleDES.CreateEncryptor();
                encryptedData = encryptTranform.TransformFinalBlock(toEncrypt, 0, toEncrypt.Length);
            }
            finally
            {
                // Runs even if the transform throws, releasing both providers.
                tripleDES.Clear();
                md5.Clear();
            }

            return Convert.ToBase64String(encryptedData);
        }

        static public string DecryptString(string key, string encryptedData)
        {
            TripleDESCryptoServiceProvider tripleDES = new TripleDESCryptoServiceProvider();
            MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();

            PrepareEncryption(key, tripleDES, md5);            
            byte[] encryptedArray = Convert.FromBase64String(encryptedData);

            try
            {
                // An empty input decodes to zero bytes and yields an empty string without
                // decrypting. EncryptString of an empty string still gives 12 base64 characters,
                // one padded 8-byte block, which decrypts back to an empty string.
                if (encryptedArray.Length > 0)
                {
                    ICryptoTransform decryptTransform = tripleDES.CreateDecryptor();
                    byte[] cipherBytes = decryptTransform.TransformFinalBlock(encryptedArray, 0, encryptedArray.Length);

                    return ASCIIEncoding.UTF8.GetString(cipherBytes);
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
