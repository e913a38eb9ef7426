using System;
using System.Security.Cryptography;
using System.Text;

namespace PelvaVio.Core.Crypto
{
    /// <summary>Generates hash values out of byte arrays.</summary>
    public class SimpleHash
    {
        /// <summary>Initializes an instance of the SimpleHash class.</summary>
        public SimpleHash(HashAlgorithmType hashType)
        {
            this.hashType = hashType;
            CreateAlgorithm();
        }

        /// <summary>Initializes an instance of the SimpleHash class.</summary>
        public SimpleHash() : this(HashAlgorithmType.MD5)
        {
        }

        /// <summary>Computes a salted hash out of a text value and returns it in Base64.</summary>
        /// <param name="text">Text to hash.</param>
        /// <returns>Hashed value.</returns>
        public string ComputeHash(string text)
        {
            // Each call draws a fresh 8-byte salt, so hashing the same text twice gives different
            // strings. Use VerifyHash to compare.
            return ComputeHash(text, GenerateSalt());
        }

        /// <summary>Computes a salted hash out of a text value and returns it in Base64.</summary>
        /// <param name="text">Text to hash.</param>
        /// <param name="salt">Salt value to apply.</param>
        /// <returns>Hashed value.</returns>
        public string ComputeHash(string text, byte[] salt)
        {
            // Stored layout is the hash bytes followed by the salt bytes, in Base64. For SHA256
            // with an 8-byte salt that is 32 + 8 = 40 bytes, or 56 Base64 characters.
            byte[] buffer = GenerateBuffer(text, salt);
            byte[] saltedHash = JoinArrays(buffer, salt);
            return Convert.ToBase64String(saltedHash);
        }

        /// <summary>Verifies that a string matches a given hash.</summary>
        /// <param name="text">String to verify.</param>
        /// <param name="hash">Hash to match against.</param>
        /// <param name="computedHash">Computed hash of plaintext.</param>
        /// <returns>True if the text and the hash match.</returns>
        public bool VerifyHash(string text, string hash, out string computedHash)
        {
            byte[] hashBytes = Convert.FromBase64String(hash);
            // The salt length is inferred as the total length minus the digest size, so this
            // instance must use the same algorithm that produced the hash. For MD5, a 24-byte
            // value splits into a 16-byte hash and an 8-byte salt.
            int algBytes = GetAlgorithmBytes();
            if (hashBytes.Length < algBytes) throw new ArgumentException();
            byte[] saltBytes = new byte[hashBytes.Length - algBytes];
            Array.Copy(hashBytes, algBytes, saltBytes, 0, saltBytes.Length);
            computedHash = ComputeHash(text, saltBytes);
            // Rehashing with the recovered salt re-appends that same salt, so whole Base64 strings
            // can be compared.
            return computedHash == hash;
        }

        /// <summary>Generates a random block of salt using a 
        /// cryptografically consistent pseudo-random algorithm.</summary>
        /// <param name="size">Size of salt to generate.</param>
        /// <returns>Random block of salt.</returns>
        public static byte[] GenerateSalt(int size)
        {
            byte[] buffer = new byte[size];

            RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();
            // Salt bytes are never zero. A size of zero yields an empty salt.
            random.GetNonZeroBytes(buffer);
            return buffer;
        }

        /// <summary>Generates a random block of salt using a 
        /// cryptografically consistent pseudo-random algorithm.</summary>
        /// <returns>Random block of salt.</returns>
        public static byte[] GenerateSalt() => GenerateSalt(8);

        #region private methods

        private byte[] JoinArrays(byte[] array1, byte[] array2)
        {
            byte[] result = new byte[array1.Length + array2.Length];
            Array.Copy(array1, result, array1.Length);
            Array.Copy(array2, 0, result, array1.Length, array2.Length);
            return result;
        }

        private byte[] GenerateBuffer(string text, byte[] salt)
        {
            byte[] inputBytes = JoinArrays(Encoding.UTF8.GetBytes(text), salt);
            return algorithm.ComputeHash(inputBytes);
        }

        private int GetAlgorithmBytes()
        {
            // HashSize is in bits. For example, MD5's 128 gives 16 bytes and SHA512's 512 gives
            // 64.
            return algorithm.HashSize/8;
        }

        private void CreateAlgorithm()
        {
            // Any value not listed falls back to SHA512.
            switch (hashType)
            {
                case HashAlgorithmType.SHA1:
                    algorithm = new SHA1Managed();
                    break;
                case HashAlgorithmType.SHA256:
                    algorithm = new SHA256Managed();
                    break;
                case HashAlgorithmType.SHA384:
                    algorithm = new SHA384Managed();
                    break;
                case HashAlgorithmType.MD5:
                    algorithm = new MD5CryptoServiceProvider();
                    break;
                default:
                    algorithm = new SHA512Managed();
                    break;
            }
        }
        #endregion
        
        #region private fields

        private HashAlgorithmType hashType;

        /// <summary>
        /// One instance is shared by every call on this object, so a single SimpleHash should not
        /// be used from several threads at once.
        /// </summary>
        private HashAlgorithm algorithm;
        #endregion
    }
}
