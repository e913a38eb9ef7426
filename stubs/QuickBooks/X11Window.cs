// Stand-in for QuickBooks (a host program), written for this project: names its X11 window as QuickBooks does.
using System;
using System.Runtime.InteropServices;

namespace QuickBooks.StandIn
{
    /// <summary>
    /// Names the main window as QuickBooks names its own: window class "MauiFrame" and the
    /// process id, set on the X11 top-level window of a Mono form.
    /// </summary>
    internal static class X11Window
    {
        [StructLayout(LayoutKind.Sequential)]
        struct XClassHint
        {
            public IntPtr res_name;
            public IntPtr res_class;
        }

        [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
        [DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
        [DllImport("libX11.so.6")] static extern int XSetClassHint(IntPtr display, IntPtr window, ref XClassHint hint);
        [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
        [DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
        [DllImport("libX11.so.6")] static extern int XSync(IntPtr display, bool discard);

        const int XA_CARDINAL = 6;

        public static void SetClass(IntPtr handle, string className, int processId)
        {
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            if (display == IntPtr.Zero)
                return;
            try
            {
                IntPtr window = TopLevel(display, handle);
                XClassHint hint = new XClassHint { res_name = Marshal.StringToHGlobalAnsi("QBW32"), res_class = Marshal.StringToHGlobalAnsi(className) };
                XSetClassHint(display, window, ref hint);
                Marshal.FreeHGlobal(hint.res_name);
                Marshal.FreeHGlobal(hint.res_class);
                IntPtr pid = new IntPtr(processId);
                XChangeProperty(display, window, XInternAtom(display, "_NET_WM_PID", false), new IntPtr(XA_CARDINAL), 32, 0, ref pid, 1);
                XSync(display, false);
            }
            finally
            {
                XCloseDisplay(display);
            }
        }

        static IntPtr TopLevel(IntPtr display, IntPtr window)
        {
            while (true)
            {
                IntPtr root, parent, children;
                int count;
                if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
                    return window;
                if (children != IntPtr.Zero)
                    XFree(children);
                if (parent == root || parent == IntPtr.Zero)
                    return window;
                window = parent;
            }
        }
    }
}
