/*
 * Encrypts strings with Rijndael under a key and IV derived from a password and the salt, and
 * decrypts them back to UTF-8 text, as Base64 or, when uriSafe is set, through ToSafe64String and
 * FromSafe64String. Encryption uses only the first password. Decryption tries each password in
 * order and returns the first result that raises no CryptographicException.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;

namespace PelvaVio.Core.Crypto
{
    public class Encrypter
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly byte[] _salt;
        private readonly string[] _passwords;

        public Encrypter(byte[] salt, params string[] passwords)
        {
            _salt = salt;
            _passwords = passwords;
        }

        public Encrypter(string salt, params string[] passwords)
        {
            _salt = Encoding.UTF8.GetBytes(salt);
            _passwords = passwords;
        }

        public string EncryptString(string str, bool uriSafe)
        {
            var clearBytes = Encoding.UTF8.GetBytes(str);
            var pdb = new PasswordDeriveBytes(_passwords[0], _salt);
            // The key (32 bytes) is read before the IV (16 bytes) from one derivation stream, and
            // DecryptString reads them in the same order. Reversing either side would make the key
            // and IV differ between encryption and decryption.
            var encryptedData = Encrypt(clearBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return uriSafe ? encryptedData.ToSafe64String() : Convert.ToBase64String(encryptedData);
        }

        private byte[] Encrypt(byte[] clearData, byte[] Key, byte[] IV)
        {
            var ms = new MemoryStream();
            var alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            var cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(clearData, 0, clearData.Length);
            // Closing the stream flushes the final padded block into ms, so ms holds the whole
            // ciphertext only after this.
            cs.Close();
            var encryptedData = ms.ToArray();
            return encryptedData;
        }

        public string DecryptString(string str, bool uriSafe)
        {
            var bytes = uriSafe ? str.FromSafe64String() : Convert.FromBase64String(str);
            Exception exception = null;
            // With passwords "a" then "b" and text encrypted under "b", a failure under "a" is
            // logged as a warning before "b" returns the text.
            foreach (var password in _passwords)
            {
                try
                {
                    return DecryptString(bytes, password, _salt);
                }
                catch (CryptographicException ex)
                {
                    Logger.Warn(string.Format("Unable to decrypt: '{0}'", str), ex);
                    exception = ex;
                }
            }
            // Throws the last failure. With an empty password list, exception is still null, and
            // throwing null raises NullReferenceException.
            throw exception;
        }

        private string DecryptString(byte[] cipherBytes, string password, byte[] salt)
        {
            var pdb = new PasswordDeriveBytes(password, salt);
            var decryptedData = Decrypt(cipherBytes, pdb.GetBytes(32), pdb.GetBytes(16));
            return Encoding.UTF8.GetString(decryptedData);
        }

        private byte[] Decrypt(byte[] cipherData, byte[] Key, byte[] IV)
        {
            MemoryStream ms = new MemoryStream();
            Rijndael alg = Rijndael.Create();
            alg.Key = Key;
            alg.IV = IV;
            CryptoStream cs = new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(cipherData, 0, cipherData.Length);
            cs.Close();
            byte[] decryptedData = ms.ToArray();
            return decryptedData;
        }
    }
}
