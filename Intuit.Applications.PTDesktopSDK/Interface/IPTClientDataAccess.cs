/*
 * Tells a COM caller whether an application's request for client data was granted, as a single
 * read-only flag.
 */
namespace Intuit.Applications.PTDesktopSDK.Interface
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    [Guid("F34402F7-4231-423D-AA70-157AAAA76B94")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPTClientDataAccess
    {
        bool ClientAccessGranted { get; }
    }
}
