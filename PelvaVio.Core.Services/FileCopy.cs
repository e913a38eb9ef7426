/*
 * Stream copy helpers that move data through a 500000-byte buffer. The stream-to-stream copies
 * flush the destination when done, and the helper that writes to a path deletes a partly written
 * file when the copy fails.
 */
using System;
using System.IO;

namespace PelvaVio.Core.Services
{
    public static class FileCopy
    {
        private const int BUFFER_SIZE = 500000;


        /// <summary>
        /// Errors from the delete itself are swallowed so that the original exception is rethrown.
        /// </summary>
        internal static void CopyTo(Stream stream, String to)
        {
            try
            {
                using (Stream output = File.Create(to))
                {
                    CopyTo(stream, output);
                }
            }
            catch (Exception)
            {
                //Delete the file on error
                try
                {
                    File.Delete(to);
                }
                catch
                {
                }
                throw;
            }
        }

        /// <summary>
        /// Writes the first nBytes of from; counts above Int32.MaxValue throw because Stream.Write
        /// takes an int count.
        /// </summary>
        internal static void CopyTo(byte[] from, Stream to, Int64 nBytes)
        {
            if (nBytes > Int32.MaxValue)
            {
                throw new IndexOutOfRangeException();
            }
            to.Write(from, 0, (Int32)nBytes);
        }

        internal static void CopyTo(Stream stream, Stream to)
        {
            Byte[] buffer = new Byte[BUFFER_SIZE];
            Int32 read = 0;
            while ((read = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                to.Write(buffer, 0, read);
            }
            to.Flush();
        }

        /// <summary>
        /// Each read asks for at most the remaining nBytes. With nBytes 1200000, the reads are
        /// 500000, 500000 and 200000; the next request is for 0 bytes, returns 0 and ends the loop.
        /// A shorter source ends it earlier.
        /// </summary>
        public static void CopyTo(Stream stream, Stream to, Int64 nBytes)
        {
            Byte[] buffer = new Byte[BUFFER_SIZE];
            Int32 read = 0;
            while ((read = stream.Read(buffer, 0, (int)Math.Min(nBytes, buffer.Length))) != 0)
            {
                to.Write(buffer, 0, read);
                nBytes -= read;
            }
            to.Flush();
        }

        /// <summary>
        /// The source is opened with FileShare.None. After copying, SetLength cuts the destination
        /// to the source's length, so a longer existing destination loses its leftover tail.
        /// </summary>
        internal static void CopyFrom(string from, Stream stream)
        {
            using (Stream input = File.Open(from, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Byte[] buffer = new Byte[BUFFER_SIZE];
                Int32 read = 0;
                while ((read = input.Read(buffer, 0, buffer.Length)) != 0)
                {
                    stream.Write(buffer, 0, read);
                }
                stream.SetLength(input.Length);
            }
        }
    }
}
