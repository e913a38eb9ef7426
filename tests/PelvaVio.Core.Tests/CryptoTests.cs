/*
 * Tests the crypto helpers: AES256Key wrapping one key under another and encrypting streams, a
 * fixed CBC vector, the rules for key-array lengths, AES256EncryptedKey packing, MD5 and SHA-256
 * digests of bytes, files and gzip data, the salted SimpleHash, and EncryptDecryptString, which
 * takes its keys from settings. Every test except the last is self-contained. The last one loads
 * the temp-file services to get configuration, sets transient keys, and clears them and unloads in
 * finally.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Crypto;
using Xunit;

namespace PelvaVio.Core.Tests
{
    /// <summary>
    /// AES-256 keys and streams (the local data key saved under the account key), the MD5 and
    /// salted hashes, and the settings-keyed EncryptDecryptString.
    /// </summary>
    [Collection("Services")]
    public class CryptoTests
    {
        /// <summary>
        /// Reads two hex digits per byte, and Length / 2 truncates. For example, "0a1" gives the
        /// single byte 0x0A and drops the last digit.
        /// </summary>
        static byte[] Hex(string hex)
        {
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
        }

        /// <summary>
        /// Reads a stream to its end. For the decrypt streams this is what strips the padding and
        /// returns only the plain bytes.
        /// </summary>
        static byte[] ReadAll(Stream s)
        {
            using (var ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        [Fact]
        public void LocalKeySavedUnderAccountKeyAndDataRoundTrip()
        {
            // As LocalEncryption does: a new local key is written encrypted under the account key,
            // read back, and then encrypts and decrypts the data.
            var accountKey = new AES256Key();
            var localKey = new AES256Key();
            var secure = new MemoryStream();
            // Writes 48 bytes, the 32-byte key followed by the 16-byte IV. The using block must
            // close before secure is read at 609, so that the final padded block is flushed.
            using (var fe = accountKey.EncryptStream(secure))
                fe.Write(localKey.ToArray(), 0, 48);

            AES256Key readBack;
            // A key rebuilt from accountKey.ToArray() has the same key and IV, so it can decrypt
            // what accountKey wrote.
            using (var fd = new AES256Key(accountKey.ToArray()).DecryptStream(new MemoryStream(secure.ToArray())))
                readBack = new AES256Key(ReadAll(fd));
            Assert.Equal(localKey.ToArray(), readBack.ToArray());

            byte[] data = Encoding.UTF8.GetBytes("Balance sheet 2023, client 4711");
            var cipher = new MemoryStream();
            using (var enc = readBack.EncryptStream(cipher))
                enc.Write(data, 0, data.Length);
            // Only the first data.Length bytes are compared, because padding makes the ciphertext
            // longer.
            Assert.NotEqual(data, cipher.ToArray().Take(data.Length).ToArray());
            // Decrypting with the original localKey proves that readBack carries the same key and
            // IV.
            using (var dec = localKey.DecryptStream(new MemoryStream(cipher.ToArray())))
                Assert.Equal(data, ReadAll(dec));
        }

        [Fact]
        public void Aes256MatchesPublishedCbcVector()
        {
            // NIST SP 800-38A F.2.5, CBC-AES256, first block; PKCS7 then adds one padding block.
            var key = new AES256Key(Hex("603deb1015ca71be2b73aef0857d77811f352c073b6108d72d9810a30914dff4"),
                                    Hex("000102030405060708090a0b0c0d0e0f"));
            var cipher = new MemoryStream();
            using (var enc = key.EncryptStream(cipher))
                enc.Write(Hex("6bc1bee22e409f96e93d7e117393172a"), 0, 16);
            byte[] result = cipher.ToArray();
            // 16 plaintext bytes fill one block exactly, so PKCS7 adds a whole block: 16 + 16 =
            // 32.
            Assert.Equal(32, result.Length);
            Assert.Equal(Hex("f58c4c04d6e5f1ba779eabfb5f7bfbd6"), result.Take(16).ToArray());
        }

        [Fact]
        public void EncryptedChildKeyCarriesItsIvAndUnwraps()
        {
            var master = new AES256Key();
            var wrapped = new AES256EncryptedKey(master);
            byte[] data = wrapped.ToArray();
            Assert.Equal(64, data.Length);

            var unwrapped = new AES256EncryptedKey(master, data);
            // Unwrapping under the same master recovers the identical child key and repacks to the
            // identical bytes.
            Assert.Equal(wrapped.ChildKey.Key, unwrapped.ChildKey.Key);
            Assert.Equal(data, unwrapped.ToArray());

            Assert.Throws<ArgumentException>(() => new AES256EncryptedKey(master, new byte[48]));
        }

        [Fact]
        public void KeyArrayLengthsDecideKeyAndIv()
        {
            byte[] full = Enumerable.Range(0, 48).Select(i => (byte)i).ToArray();
            // 48 bytes: key then IV, as ToArray writes them.
            Assert.Equal(full, new AES256Key(full).ToArray());
            // 32 bytes: the key only, with a fresh IV.
            var keyOnly = new AES256Key(full.Take(32).ToArray());
            Assert.Equal(full.Take(32).ToArray(), keyOnly.Key);
            // The fresh IV has the AES block size of 16 bytes.
            Assert.Equal(16, keyOnly.IV.Length);

            // 40 bytes is neither 32 nor 48, and an 8-byte IV is not 16, so both are refused.
            Assert.Throws<InvalidDataException>(() => new AES256Key(new byte[40]));
            Assert.Throws<InvalidDataException>(() => new AES256Key(new byte[32], new byte[8]));
        }

        [Fact]
        public void Md5OfFileStreamAndGzipMatchKnownValue()
        {
            byte[] abc = Encoding.ASCII.GetBytes("abc");
            const string md5 = "kAFQmDzST7DWlj99KOF/cg==";
            Assert.Equal(md5, Hash.ComputeMD5(abc));
            // Offset 2 and count 3 select 'a', 'b', 'c' from the larger array, giving the same
            // digest as hashing "abc" directly.
            Assert.Equal(md5, Hash.ComputeMD5(new byte[] { 9, 9, (byte)'a', (byte)'b', (byte)'c', 9 }, 2, 3));
            // The same digest as upper-case hex rather than Base64.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Hash.ComputeMD5HexString(abc));

            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            try
            {
                File.WriteAllBytes(file, abc);
                Assert.Equal(md5, Hash.ComputeMD5(file));
                Assert.Equal(Hex("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad"), Hash.ComputeSHA256Byte(file));
            }
            finally
            {
                File.Delete(file);
            }

            // A compressed download is checked against the hash of its uncompressed bytes.
            var gz = new MemoryStream();
            // leaveOpen is true, so disposing the GZipStream writes the gzip trailer without
            // closing gz.
            using (var z = new GZipStream(gz, CompressionMode.Compress, true))
                z.Write(abc, 0, abc.Length);
            // Rewinds because hashing reads from the current position, which is at the end after
            // writing.
            gz.Position = 0;
            // The true flag makes ComputeMD5 decompress before hashing, so the gzip bytes hash
            // like plain "abc".
            Assert.Equal(md5, Hash.ComputeMD5(gz, true));
        }

        [Fact]
        public void SimpleHashAppendsSaltAndVerifies()
        {
            byte[] salt = { 1, 2, 3, 4, 5, 6, 7, 8 };
            var md5 = new SimpleHash();
            // Base64 of MD5("abc" + salt) followed by the salt.
            Assert.Equal("lQiH/r/EM4PObGyzU7b2+QECAwQFBgcI", md5.ComputeHash("abc", salt));

            var sha = new SimpleHash(HashAlgorithmType.SHA256);
            string hash = sha.ComputeHash("secret");
            // A 32-byte SHA-256 digest plus the salt: 40 bytes implies an 8-byte generated salt.
            Assert.Equal(32 + 8, Convert.FromBase64String(hash).Length);

            string computed;
            // Verification takes the salt from the tail of the stored hash, recomputes the hash
            // with it, and returns that result through computed.
            Assert.True(sha.VerifyHash("secret", hash, out computed));
            Assert.Equal(hash, computed);
            // Changing the case of one letter changes the digest, so verification fails.
            Assert.False(sha.VerifyHash("Secret", hash, out computed));
            // Shorter than the digest itself.
            Assert.Throws<ArgumentException>(() => sha.VerifyHash("secret", Convert.ToBase64String(new byte[16]), out computed));
        }

        [Fact]
        public void EncryptDecryptStringTakesItsKeysFromSettingsAndReadsOldKeys()
        {
            string root = Path.Combine(Path.GetTempPath(), "CryptoTests-" + Guid.NewGuid().ToString("N"));
            // Loads the services so that ServiceManager.Get can return the configuration manager
            // used below.
            TempFileServices.Load(root);
            var settings = ServiceManager.Get<IConfigurationManager>();
            try
            {
                string text = "user@example.com+1/2=3";
                settings.SetTransientAppProperty("EncryptionKey", "previous");
                // false gives standard Base64, which may contain '+', '/' or '='. true gives a
                // form free of all three, as the asserts below check.
                string old = EncryptDecryptString.EncryptString(text, false);
                string uriSafe = EncryptDecryptString.EncryptString(text, true);
                Assert.DoesNotContain('+', uriSafe);
                Assert.DoesNotContain('/', uriSafe);
                Assert.DoesNotContain('=', uriSafe);

                // The key is rotated and the old one kept as EncryptionKey1.
                settings.SetTransientAppProperty("EncryptionKey", "current");
                settings.SetTransientAppProperty("EncryptionKey1", "previous");
                // After rotation, new ciphertext uses the current key and so differs from the old
                // one.
                Assert.NotEqual(old, EncryptDecryptString.EncryptString(text, false));
                // Text encrypted under the earlier key still decrypts, because that key remains
                // available as EncryptionKey1.
                Assert.Equal(text, EncryptDecryptString.DecryptString(old, false));
                Assert.Equal(text, EncryptDecryptString.DecryptString(uriSafe, true));
            }
            finally
            {
                // Setting the transient values to null clears them, so later tests see the keys
                // from the configuration files again.
                settings.SetTransientAppProperty("EncryptionKey", null);
                settings.SetTransientAppProperty("EncryptionKey1", null);
                Loader.Instance.Unload();
                Directory.Delete(root, true);
            }
        }
    }
}
