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
        public static readonly IntPtr HWND_TOP = IntPtr.Zero;
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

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
            return FindWindow(null, windowName);
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, ref IntPtr processId);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SWP flags);

        [Flags]
        public enum FILEDESCRIPTORFLAGS : uint
        {
            FD_FILESIZE = 0x00000040
        }

        /// <summary>One file of a FileGroupDescriptor(W) drop (Outlook attachments).</summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct FILEDESCRIPTOR
        {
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
                return ((long)nFileSizeHigh << 32) | nFileSizeLow;
            }
        }

        /// <summary>The files of a FileGroupDescriptor(W) drop.</summary>
        public struct FILEGROUPDESCRIPTORA
        {
            public uint cItems;
            public FILEDESCRIPTOR[] fgd;
        }
    }
}
