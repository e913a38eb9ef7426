/*
 * Declares entry points into user32 and shell32 with thin managed wrappers: the private externs
 * take raw buffers, while the public wrappers allocate them, pass their sizes and turn the results
 * into strings or Icons. The window calls work on handles: FindWindow or EnumWindows with
 * GetClassName locate a window, GetWindowLong and GetWindowThreadProcessId inspect it, PostMessage
 * and SetWindowPos act on it. The icon helpers hold each shell icon handle only long enough to
 * clone it, and FILEDESCRIPTOR with FILEGROUPDESCRIPTORA mirror the shell's virtual-file
 * descriptors.
 */
namespace PelvaVio.Client
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The user32 calls and structures of the client's windows code (finding another process's
    /// window and placing it; Outlook's dropped-file descriptors). Windows only: on other systems
    /// the calls throw (DllNotFoundException/EntryPointNotFoundException), which callers catch.
    /// </summary>
    public static class Win32
    {
        /// <summary>
        /// Insert-after values for SetWindowPos: zero places the window at the top of its z-order,
        /// -1 makes it topmost.
        /// </summary>
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        /// <summary>
        /// Flags combine; NOSIZE with NOMOVE leaves position and size alone, so SetWindowPos
        /// changes only the z-order.
        /// </summary>
        [Flags]
        public enum SWP : uint
        {
            NOSIZE = 0x0001,
            NOMOVE = 0x0002,
            NOACTIVATE = 0x0010,
            NOSENDCHANGING = 0x0400
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode, SetLastError = true, EntryPoint = "FindWindowW")]
        private static extern IntPtr FindWindow(string className, string windowName);

        /// <summary>The top-level window with this title, or IntPtr.Zero.</summary>
        public static IntPtr FindWindow(string windowName)
        {
            // A null class name matches windows of any class, so only the title is compared.
            return FindWindow(null, windowName);
        }

        /// <summary>Called by EnumWindows for each top-level window; return false to stop.</summary>
        public delegate bool MsgrCallBack(int hwnd, int lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(MsgrCallBack callback, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetClassNameW")]
        public static extern int GetClassName(int hWnd, System.Text.StringBuilder className, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode, EntryPoint = "GetWindowTextW")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int maxCount);

        /// <summary>The title of the window.</summary>
        public static string GetWindowText(IntPtr hWnd)
        {
            // Titles longer than 255 characters come back cut short, since one slot is kept for
            // the terminating null.
            var text = new System.Text.StringBuilder(256);
            // The length result is not checked; a failed call leaves the builder empty and an
            // empty title is returned.
            GetWindowText(hWnd, text, text.Capacity);
            return text.ToString();
        }

        /// <summary>Indexes of GetWindowLong.</summary>
        public enum GWL
        {
            STYLE = -16
        }

        /// <summary>Window styles.</summary>
        [Flags]
        public enum WS : uint
        {
            /// <summary>
            /// Test a window with (GetWindowLong(hWnd, GWL.STYLE) &amp; (int)WS.DISABLED) != 0.
            /// </summary>
            DISABLED = 0x08000000
        }

        [DllImport("user32.dll", EntryPoint = "GetWindowLongW")]
        public static extern int GetWindowLong(IntPtr hWnd, GWL index);

        [DllImport("user32.dll", EntryPoint = "PostMessageW")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// The owning process id is written into processId; the return value is the thread id.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref IntPtr processId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SWP flags);

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            /// <summary>
            /// Fixed 260- and 80-character buffers keep the struct the size the shell writes into,
            /// which Marshal.SizeOf passes along.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, EntryPoint = "SHGetFileInfoW")]
        private static extern IntPtr SHGetFileInfo(string path, uint fileAttributes, ref SHFILEINFO info, uint size, uint flags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>
        /// The shell's icon for files with this extension (".pdf"), small or large; null when the
        /// shell has none.
        /// </summary>
        public static System.Drawing.Icon GetFileTypeIcon(string extension, bool small)
        {
            // SHGFI_USEFILEATTRIBUTES makes the shell work from the name and the normal-file
            // attribute, so an extension alone is enough and no file need exist.
            const uint FILE_ATTRIBUTE_NORMAL = 0x80, SHGFI_ICON = 0x100, SHGFI_SMALLICON = 0x1, SHGFI_USEFILEATTRIBUTES = 0x10;
            SHFILEINFO info = new SHFILEINFO();
            uint flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (small ? SHGFI_SMALLICON : 0);
            SHGetFileInfo(extension, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
            if (info.hIcon == IntPtr.Zero)
                return null;
            // The clone is taken before DestroyIcon releases the handle the shell allocated.
            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }

        /// <summary>
        /// The shell's large icon, display name and type name ("PDF Document") of a file or, with
        /// only an extension, of that file type.
        /// </summary>
        public static System.Drawing.Icon GetFileInfo(string path, out string displayName, out string typeName)
        {
            const uint FILE_ATTRIBUTE_NORMAL = 0x80, SHGFI_ICON = 0x100, SHGFI_DISPLAYNAME = 0x200, SHGFI_TYPENAME = 0x400, SHGFI_USEFILEATTRIBUTES = 0x10;
            SHFILEINFO info = new SHFILEINFO();
            SHGetFileInfo(path, FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_DISPLAYNAME | SHGFI_TYPENAME | SHGFI_USEFILEATTRIBUTES);
            // Both names are set even when no icon comes back, which returns null.
            displayName = info.szDisplayName;
            typeName = info.szTypeName;
            if (info.hIcon == IntPtr.Zero)
                return null;
            System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }

        [Flags]
        public enum FILEDESCRIPTORFLAGS : uint
        {
            FD_FILESIZE = 0x00000040
        }

        /// <summary>One file of a FileGroupDescriptor(W) drop (Outlook attachments).</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct FILEDESCRIPTOR
        {
            /// <summary>
            /// Field order and sizes follow the shell's Unicode file descriptor, since the layout
            /// is sequential and the marshaller copies it field by field.
            /// </summary>
            public FILEDESCRIPTORFLAGS dwFlags;
            public Guid clsid;
            public int sizelcx, sizelcy;
            public int pointlx, pointly;
            public uint dwFileAttributes;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftCreationTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastAccessTime;
            public System.Runtime.InteropServices.ComTypes.FILETIME ftLastWriteTime;
            public uint nFileSizeHigh;
            public uint nFileSizeLow;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string cFileName;

            public long FileSize()
            {
                // High word first: nFileSizeHigh 1 and nFileSizeLow 5 give 4294967301 bytes.
                return ((long)nFileSizeHigh << 32) | nFileSizeLow;
            }
        }

        /// <summary>The files of a FileGroupDescriptor(W) drop.</summary>
        public struct FILEGROUPDESCRIPTORA
        {
            /// <summary>
            /// cItems counts the descriptors; fgd holds them in the same order as the FileContents
            /// streams.
            /// </summary>
            public uint cItems;
            public FILEDESCRIPTOR[] fgd;
        }
    }
}
