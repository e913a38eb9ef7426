using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.SDK.Dialogs.Utilities
{
    /// <summary>
    /// The shell's file type information (icon and type name) for the SDK dialogs.
    /// </summary>
    internal static class Win32
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_TYPENAME = 0x400;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
        private static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref SHFILEINFO info, uint size, uint flags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The shell's icon for files with this extension (".pdf"), small or large; null when the
        /// shell has none.
        /// </summary>
        public static Icon GetFileTypeIcon(string extension, bool small)
        {
            string typeName;
            return Query(extension, small, out typeName);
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
                icon = Query(extension, false, out fileTypeName);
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

        private static Icon Query(string extension, bool small, out string typeName)
        {
            SHFILEINFO info = new SHFILEINFO();
            uint flags = SHGFI_ICON | SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES | (small ? SHGFI_SMALLICON : 0);
            SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
            typeName = info.szTypeName;
            if (info.hIcon == IntPtr.Zero)
                return null;
            Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }
    }
}
