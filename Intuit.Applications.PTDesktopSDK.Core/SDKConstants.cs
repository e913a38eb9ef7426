/*
 * Shared constants: key strings for encryption and AES, the base address used to build signup
 * service URLs, and the Win32 WM_COPYDATA message number with its COPYDATASTRUCT layout.
 */
using System;

namespace Intuit.Applications.PTDesktopSDK.Core
{
    public class SDKConstants
    {
        public const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";
        public const string EncryptionKeyStore = "ENCRYPTION_KEY_STORE_PLACEHOLDER";
        public const string BelnoRenUrl = "https://my.belnoren.com";
        public const string AesIV = "AES_IV_PLACEHOLDER";
        public const string AesKey = "AES_KEY_PLACEHOLDER";

        public const int WM_COPYDATA = 0x4a;

        /// <summary>
        /// Pointer-sized dwData and lpData sit around a 32-bit cbData, which is the byte count of
        /// the block lpData points to.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr dwData;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
            public int cbData;

            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.SysInt)]
            public IntPtr lpData;
        }
    }
}
