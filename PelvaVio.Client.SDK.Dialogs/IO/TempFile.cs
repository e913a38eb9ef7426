using System;
using System.IO;

namespace PelvaVio.Client.SDK.Dialogs.IO
{
    /// <summary>
    /// A file in the temp folder that is deleted when disposed (CSharpTest.Net's TempFile), with
    /// the ways the SDK dialogs make one.
    /// </summary>
    public class TempFile : CSharpTest.Net.IO.TempFile
    {
        /// <summary>
        /// A new empty file in the temp folder.
        /// </summary>
        public TempFile()
        {
        }

        /// <summary>
        /// Takes charge of the file at <paramref name="path"/> (created empty when missing).
        /// </summary>
        public TempFile(string path)
            : base(path)
        {
        }

        /// <summary>
        /// A new empty temp file whose name ends in the extension given (with or without the dot).
        /// </summary>
        public static TempFile FromExtension(string extension)
        {
            extension = (extension ?? string.Empty).TrimStart('.');
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + (extension.Length > 0 ? "." + extension : string.Empty));
            return new TempFile(path);
        }

        /// <summary>
        /// A temp copy of <paramref name="source"/>, with the same extension.
        /// </summary>
        public static TempFile FromCopy(string source)
        {
            TempFile file = FromExtension(Path.GetExtension(source));
            try
            {
                File.Copy(source, file.TempPath, true);
            }
            catch
            {
                file.Dispose();
                throw;
            }
            return file;
        }

        /// <summary>
        /// The whole content of the file.
        /// </summary>
        public byte[] ReadAllBytes()
        {
            return File.ReadAllBytes(TempPath);
        }
    }
}
