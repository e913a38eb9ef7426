/*
 * Encrypts and decrypts strings with an Encrypter built from a fixed salt and three keys read from
 * the application settings. Each call builds a new Encrypter, so the keys are fetched through the
 * service manager's configuration manager every time, and a changed setting takes effect on the
 * next call.
 */
using PelvaVio.Core.Configuration;

namespace PelvaVio.Core.Crypto
{
    public static class EncryptDecryptString
    {
        private static string Password
        {
            get
            {
                return ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("EncryptionKey");
            }
        }

        private static string Password1
        {
            get
            {
                return ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("EncryptionKey1");
            }
        }

        private static string Password2
        {
            get
            {
                return ServiceManager.Instance.Get<IConfigurationManager>().GetAppProperty("EncryptionKey2");
            }
        }

        /// <summary>
        /// The keys reach Encrypter in this order: EncryptionKey, EncryptionKey1, EncryptionKey2.
        /// </summary>
        private static string[] Passwords
        {
            get
            {
                return new string[] { Password, Password1, Password2 };
            }
        }

        /// <summary>
        /// A new array is returned on each read, so a caller that alters it cannot change the salt
        /// used later.
        /// </summary>
        private static byte[] Salt
        {
            get
            {
                return new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08, 0x09, 0x0A, 0x0B, 0x0C, 0x0D };
            }
        }

        private static Encrypter Crypt { get { return new Encrypter(Salt, Passwords); } }

        public static string EncryptString(string str, bool uriSafe)
        {
            return Crypt.EncryptString(str, uriSafe);
        }

        public static string DecryptString(string str, bool uriSafe)
        {
            return Crypt.DecryptString(str, uriSafe);
        }
    }
}
