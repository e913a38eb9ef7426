/*
 * Interop declaration of the COM class factory interface, bound by its standard IID, for creating
 * instances and locking the server.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.QuickBooks
{
    [Guid("00000001-0000-0000-C000-000000000046")]
    [ComImport,
    ComVisible(false),
    InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClassFactory
    {
        void CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject);
        void LockServer(bool fLock);
    }
}
