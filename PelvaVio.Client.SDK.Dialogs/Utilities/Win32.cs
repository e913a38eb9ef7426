using System;
using System.Drawing;
using System.IO;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
    /// <summary>
    /// The shell's file type information (icon and type name) for the SDK dialogs, through 023's
    /// Win32, with a fallback where there is no shell.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// The shell's icon for files with this extension (".pdf"), small or large; null when the
        /// shell has none.
        /// </summary>
        public static Icon GetFileTypeIcon(string extension, bool small)
        {
            return PelvaVio.Client.Win32.GetFileTypeIcon(extension, small);
        }

        /// <summary>
        /// The shell's large icon and type name ("PDF File") for a file name or extension, and the
        /// extension (upper case, without the dot). Without a shell (not Windows) the icon is the
        /// system's generic one and the type name is made from the extension.
        /// </summary>
        public static Icon GetFileInfo(string fileName, out string fileTypeName, out string fileExtension)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty);
            if (string.IsNullOrEmpty(extension) && !string.IsNullOrEmpty(fileName) && fileName.StartsWith("."))
                extension = fileName;
            fileExtension = extension.TrimStart('.').ToUpperInvariant();

            Icon icon = null;
            fileTypeName = null;
            try
            {
                string displayName;
                icon = PelvaVio.Client.Win32.GetFileInfo(extension, out displayName, out fileTypeName);
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            if (string.IsNullOrEmpty(fileTypeName))
                fileTypeName = fileExtension.Length > 0 ? fileExtension + " File" : "File";
            return icon ?? SystemIcons.WinLogo;
        }
    }
}
