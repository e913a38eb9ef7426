using System;
using System.Security.Cryptography;
using System.Text;

namespace PelvaVio.Core.Crypto
{
    /// <summary>
    /// Encrypts or decrypts data using Windows WCA encryption functions.
    /// </summary>
    public static class EncryptUser
    {
        /// <summary>
        /// Encrypts Data using Windows WCA.
        /// </summary>
        /// <returns>raw data </returns>
        public static byte[] Encrypt(byte[] data)
        {
            // CurrentUser scope ties the result to this Windows account: only that user can
            // unprotect it, and Decrypt must use the same scope.
            const DataProtectionScope scope = DataProtectionScope.CurrentUser;

            // No extra entropy is passed, so Decrypt must also pass null for it.
            return ProtectedData.Protect(data, null, scope);
        }

        /// <summary>
        /// Encrypts a string using Windows WCA.
        /// </summary>
        /// <param name="text">string to be encrypted</param>
        /// <returns>string containing encrypted data </returns>
        public static string EncryptText(string text) => Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text)));

        /// <summary>
        /// Decrypts a string using Windows WCA.
        /// </summary>
        /// <param name="text">string containing encrypted text</param>
        /// <returns>decrypted string</returns>
        public static string DecryptText(string text) => Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(text)));


        /// <summary>
        /// Decrypts data using Windows WCA.
        /// </summary>
        /// <returns>decrypted raw data </returns>
        public static byte[] Decrypt(byte[] data)
        {
            const DataProtectionScope scope = DataProtectionScope.CurrentUser;

            // Throws CryptographicException when the data was protected by another user or has
            // been altered.
            return ProtectedData.Unprotect(data, null, scope);
        }
    }
}
