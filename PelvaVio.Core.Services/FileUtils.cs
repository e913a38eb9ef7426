/*
 * Zip helpers built on Ionic.Zip: a progress percentage for save events, and adding a file to an
 * archive under a new name.
 */
using System.IO;
using Ionic.Zip;
using PelvaVio.Core;

namespace PelvaVio.Core.Services
{
    public static class FileUtils
    {
        /// <summary>
        /// Returns 100 when the transfer is done or the total is zero or negative, which also
        /// avoids dividing by zero; otherwise, 250 of 1000 bytes gives 25, rounded down.
        /// </summary>
        internal static int Percent(SaveProgressEventArgs args)
        {
            if(args.BytesTransferred >= args.TotalBytesToTransfer || args.TotalBytesToTransfer<= 0 )
            {
                return 100;
            }
            return (int)(args.BytesTransferred * 100 / args.TotalBytesToTransfer);
        }

        /// <summary>
        /// The whole file is read into memory; the entry keeps the source path as its comment and
        /// the file's UTC last write time.
        /// </summary>
        public static void AddAndRenameFile(ZipFile zip, string newName, string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            ZipEntry zipEntry = zip.AddEntry(newName, ReadAllBytes(fileInfo));
            zipEntry.Comment = filePath;
            zipEntry.LastModified = fileInfo.LastWriteTimeUtc;
        }

        /// <summary>
        /// Reads until the buffer is full or Read returns 0; if the file shrinks meanwhile, the
        /// tail of the array stays zero.
        /// </summary>
        public static byte[] ReadAllBytes(FileInfo file)
        {
            int offset = 0;
            int length = (int)file.Length;
            byte[] bytes = new byte[length];
            
            using (Stream stream = file.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                while(offset < length)
                {
                    int read = stream.Read(bytes, offset, length - offset);
                    if(read == 0)
                    {
                        break;
                    }
                    offset += read;
                }
            }

            return bytes;
        }
    }
}
