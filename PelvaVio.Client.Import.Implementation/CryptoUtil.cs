/*
 * Protects strings with Windows DPAPI under the current user account, using a fresh random salt
 * for each string that is hashed with fixed entropy to give DPAPI's entropy bytes. Encrypt stores
 * the salt followed by the ciphertext as Base64 behind a leading NUL character; DecryptBytes reads
 * that layout back, and any input without the leading NUL is returned as its own UTF-8 bytes. The
 * sequence overloads are lazy iterators that log failures, passing an item through unchanged when
 * encryption fails and dropping it when decryption fails.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Import.Implementation
{
    internal static class CryptoUtil
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Lazy: nothing is encrypted until the result is enumerated, and an item that fails to
        /// encrypt is yielded as its plain text.
        /// </summary>
        public static IEnumerable<string> Encrypt(string[] ary)
        {
            foreach (var item in ary)
            {
                string str;
                try
                {
                    str = Encrypt(item);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                    str = item;
                }
                yield return str;
            }
        }
        /// <summary>
        /// Lazy: an item that fails to decrypt is logged and left out, so the result can hold fewer
        /// items than the input.
        /// </summary>
        public static IEnumerable<string> Decrypt(IEnumerable<string> ary)
        {
            foreach (var secureText in ary)
            {
                string text;
                try
                {
                    text = Decrypt(secureText);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                    continue;
                }
                yield return text;
            }
        }

        public static String Encrypt(String plainText)
        {
            var entropy = new Guid("00000000-0000-0000-0000-000000000000").ToByteArray();
            // A per string salt to defeat dictionary attacks
            var salt = Guid.NewGuid().ToByteArray();
            byte[] localEntropy;
            using (var sha = new SHA1Managed())
            {
                // SHA-1 over the salt followed by the entropy bytes gives the 20-byte entropy
                // passed to DPAPI; DecryptBytes repeats the same steps to rebuild it.
                sha.TransformBlock(salt, 0, salt.Length, salt, 0);
                sha.TransformFinalBlock(entropy, 0, entropy.Length);
                localEntropy = sha.Hash;
            }
            // CurrentUser scope means only the same Windows user can unprotect the result.
            var cipher = ProtectedData.Protect(Encoding.UTF8.GetBytes(plainText), localEntropy, DataProtectionScope.CurrentUser);

            var data = new byte[16 + cipher.Length];
            Buffer.BlockCopy(salt, 0, data, 0, 16);
            Buffer.BlockCopy(cipher, 0, data, 16, cipher.Length);
            // The leading NUL marks the text as protected, which is how DecryptBytes tells it
            // apart from plain text.
            var secureText = "\0"+Convert.ToBase64String(data);
            return secureText;
        }

        public static String Decrypt(String secureText)
        {
            return Encoding.UTF8.GetString(DecryptBytes(secureText));
        }

        public static Byte[] DecryptBytes(String secureText)
        {
            var entropy = new Guid("00000000-0000-0000-0000-000000000000").ToByteArray();
            var marker = secureText.ToCharArray();
            // The text must be longer than one character and start with NUL to be treated as
            // protected; a lone NUL or any other text falls to the plain-text branch.
            if (marker.Length > 1 && marker[0]==0)
            {
                // Decoding starts after the marker; data shorter than 16 bytes makes the salt copy
                // throw.
                var data = Convert.FromBase64CharArray(marker, 1, marker.Length - 1);
                // Extract the salt
                byte[] cipher;
                var salt = new byte[16];
                Buffer.BlockCopy(data, 0, salt, 0, 16);
                cipher = new byte[data.Length - 16];
                Buffer.BlockCopy(data, 16, cipher, 0, data.Length - 16);
                // Mix salt and entropy
                using (var sha = new SHA1Managed())
                {
                    sha.TransformBlock(salt, 0, salt.Length, salt, 0);
                    sha.TransformFinalBlock(entropy, 0, entropy.Length);
                    salt = sha.Hash;
                }
                // Decrypt the encrypted data.
                return ProtectedData.Unprotect(cipher, salt, DataProtectionScope.CurrentUser);
            }
            else
            {
                // Plain text
                return Encoding.UTF8.GetBytes(secureText);
            }
        }
    }
}
