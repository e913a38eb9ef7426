/*
 * Reports whether the machine has an Internet connection by calling the Windows WinINet
 * InternetGetConnectedState function each time Connected is read.
 */
using System;
using System.Runtime.InteropServices;

namespace PelvaVio.Client.Web.Implementation
{
    /// <summary>
    /// Provides Internet connectivity state information.
    /// </summary>
    public class NetworkState
    {
        [DllImportAttribute("WININET", CharSet = CharSet.Auto)]
        static extern bool InternetGetConnectedState(ref InternetConnectionState lpdwFlags, Int32 dwReserved);
        public static bool Connected
        {
            get
            {
                InternetConnectionState flags = 0;
                // Only the boolean result is used; the flags the call writes back are discarded.
                return InternetGetConnectedState(ref flags, 0);
            }
        }
    }
}
