/*
 * Supplies a per-account AES-256 data key and helpers that encrypt or decrypt streams, byte arrays
 * and strings with it. GetLocalEncryptionKey fetches an account key from the server. It then
 * either creates a random data key and stores it, encrypted with the server key, in a "secure"
 * file under the account's local data path, or decrypts the key already in that file. The data key
 * is cached together with the account name. The other methods use the cached key, so
 * GetLocalEncryptionKey must be called first.
 */
using BelnoRen.Core;
using BelnoRen.Net.Http;
using BelnoRen.Proto;
using BelnoRen.Rest;
using PelvaVio.Client.Common.Implementation.Transfers;
using PelvaVio.Client.Common.Interfaces.Local;
using PelvaVio.Core.Crypto;
using System;
using System.IO;

namespace PelvaVio.Client.Common.Implementation.Local
{
    [ServiceImplementation(ServiceLocation.Private, ServiceConfiguration.Both, typeof(ILocalEncryption))]
    class LocalEncryption : ILocalEncryption
    {
        private String _accountName;
        private AES256Key _encryptionKey;

        public AES256Key GetLocalEncryptionKey(string accountName)
        {
            // The cache is reused only for the same account. Otherwise it is cleared before the
            // server call, so a failed call leaves no key from the previous account in place.
            if (_encryptionKey != null && accountName == _accountName)
            {
                return _encryptionKey;
            }

            _accountName = accountName;
            _encryptionKey = null;

            // The server key is fetched on every cache miss and Base64-decoded from the extended
            // property value.
            NodeResponse encKeyResp = TransferProcess.DoWithRetry(
                new CurrentUserInfo(),
                HttpMethods.GET,
                new AbsolutePath("/nodes/account-property/" + _accountName + "/secure.accounting.belnoren.com/" + "encryption_key"),
                new NodeOptions{IncludeExtendedProperties = true});

            AES256Key key = new AES256Key(Convert.FromBase64String(encKeyResp.Message.PropertyExProperties.Value));

            var metaData = ServiceManager.Instance.Get<ILocalMetadata>();
            var localDataPath = metaData.GetLocalDataPath(accountName);

            var file = Path.Combine(localDataPath, "secure");
            // The data key is generated only when no file exists, and later runs decrypt that same
            // file. If the file is deleted, a new key is made and data encrypted with the old key
            // can no longer be decrypted.
            if (!File.Exists(file))
            {
                _encryptionKey = new AES256Key();

                using (var key_f = new MemoryStream(_encryptionKey.ToArray()))
                using (var f = File.Create(file))
                using (var fe = key.EncryptStream(f))
                {
                    key_f.WriteTo(fe);
                    return _encryptionKey;
                }
            } 
            else 
            {
                using (var f = File.OpenRead(file))
                using (var fd = key.DecryptStream(f))
                using (var key_f = new MemoryStream()) {
                    CopyStream(fd, key_f);
                    _encryptionKey = new AES256Key(key_f.ToArray());
                }
            }

            return _encryptionKey;
        }

        public Stream EncryptDataStream(Stream dataStream)
        {
            return _encryptionKey.EncryptStream(dataStream);
        }

        /// <summary>
        /// The encryptor is closed before ToArray, so any buffered final block is written into
        /// encDataStream first.
        /// </summary>
        public byte[] EncryptDataToByteArray(Stream dataStream)
        {
            using (var encDataStream = new MemoryStream())
            {
                using (var encryptor = EncryptDataStream(encDataStream))
                {
                    CopyStream(dataStream, encryptor);
                    encryptor.Close();

                    return encDataStream.ToArray();
                }
            }
        }

        public byte[] EncryptDataToByteArray(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
                return EncryptDataToByteArray(stream);
        }

        public byte[] EncryptDataToByteArray(String data)
        {
            return EncryptDataToByteArray(System.Text.Encoding.UTF8.GetBytes(data));
        }

        /// <summary>
        /// A string goes to UTF-8 bytes, then encrypted bytes, then Base64 text.
        /// DecryptDataToString reverses this: Base64 decode, decrypt, then UTF-8 decode.
        /// </summary>
        public String EncryptDataToString(String data)
        {

            return Convert.ToBase64String(EncryptDataToByteArray(data));
        }

        public Stream DecryptDataStream(Stream encryptedStream)
        {
            return _encryptionKey.DecryptStream(encryptedStream);
        }

        public byte[] DecryptDataToByteArray(Stream encryptedStream)
        {
            using (Stream decStream = DecryptDataStream(encryptedStream))
            {
                MemoryStream dataStream = new MemoryStream();
                CopyStream(decStream, dataStream);
                return dataStream.ToArray();

            }
        }

        public byte[] DecryptDataToByteArray(byte[] encryptedData)
        {
            using (MemoryStream stream = new MemoryStream(encryptedData))
                return DecryptDataToByteArray(stream);
        }

        public byte[] DecryptDataToByteArray(string encryptedData)
        {
            return DecryptDataToByteArray(Convert.FromBase64String(encryptedData));
        }

        public String DecryptDataToString(String encryptedData)
        {
            return System.Text.Encoding.UTF8.GetString(DecryptDataToByteArray(encryptedData));
        }

        /// <summary>
        /// Copies in 4096-byte chunks until Read returns 0 and returns the total. For example, a
        /// 10,000-byte source is copied as 4096 + 4096 + 1808. Neither stream is closed or rewound,
        /// and copying starts at the source's current position.
        /// </summary>
        public static long CopyStream(Stream source, Stream target) {
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            long bytesTransferred = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0) {
                target.Write(buf, 0, bytesRead);
                bytesTransferred += bytesRead;
            }
            return bytesTransferred;
        }
    }
}
