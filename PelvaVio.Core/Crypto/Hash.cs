/*
 * Computes MD5 and SHA-256 digests of streams, files and byte arrays, and can gunzip a stream
 * first so the hash covers the uncompressed content. The file overloads open the file and pass it
 * to the stream versions, which hash from the stream's current position to its end. MD5 results
 * come back as Base64 text or uppercase hex, and SHA-256 results as raw bytes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace PelvaVio.Core.Crypto
{
    public static class Hash
    {
        public static string ComputeMD5(Stream dataStream)
        {
            return ComputeMD5(dataStream, false);
        }

        public static string ComputeMD5(string fileName)
        {
            return ComputeMD5(fileName, false);
        }

        public static string ComputeMD5(Stream dataStream, bool decompress)
        {
            // When decompress is true the hash is of the gzip payload rather than the stored
            // bytes, so both sides of a comparison must use the same setting.
            if (decompress)
                dataStream = new GZipStream(dataStream, CompressionMode.Decompress);

            var md5 = MD5.Create();
            byte[] hashBytes = md5.ComputeHash(dataStream);

            // The 16-byte digest becomes a 24-character Base64 string ending in "==".
            return Convert.ToBase64String(hashBytes);
        }

        public static string ComputeMD5(string fileName, bool decompress)
        {
            // The file is closed after hashing, even if hashing throws.
            using (Stream dataStream = File.OpenRead(fileName))
            {
                return Hash.ComputeMD5(dataStream, decompress);
            }
        }

        public static string ComputeMD5(byte[] bytes)
        {
            var md5 = MD5.Create();
            byte[] hashBytes = md5.ComputeHash(bytes);

            return Convert.ToBase64String(hashBytes);
        }

        public static string ComputeMD5(byte[] bytes, int start, int length)
        {
            var md5 = MD5.Create();
            byte[] hashBytes = md5.ComputeHash(bytes, start, length);

            return Convert.ToBase64String(hashBytes);
        }

        public static byte[] ComputeSHA256Byte(Stream dataStream, bool decompress)
        {
            if (decompress)
                dataStream = new GZipStream(dataStream, CompressionMode.Decompress);

            var sha256 = SHA256.Create();
            byte[] hashBytes = sha256.ComputeHash(dataStream);

            return hashBytes;
        }

        public static byte[] ComputeSHA256Byte(string fileName)
        {
            using (Stream dataStream = File.OpenRead(fileName))
            {
                return Hash.ComputeSHA256Byte(dataStream, false);
            }
        }

        public static string ComputeMD5HexString(byte[] bytes)
        {
            var md5 = MD5.Create();
            byte[] hashBytes = md5.ComputeHash(bytes);

            string hex = "";
            foreach (byte b in hashBytes)
            {
                // Each byte gives two uppercase hex digits, for example 0x0a becomes "0A", so the
                // result is 32 characters long.
                hex += b.ToString("X2");
            }

            return hex;
        }

    }
}
