using System;
using Microsoft.Win32;

namespace PelvaVio.Client.WebDrive.UI.Dialog
{
    /// <summary>
    /// Reads the local settings a web drive (WebDAV mini-redirector) depends on. Each check returns
    /// the status word the panel compares against: "Stopped"/"Manual" for the service, "Warning" for
    /// a limiting setting, "OK" otherwise.
    /// </summary>
    internal static class Issues
    {
        private const string ServicesKey = @"SYSTEM\CurrentControlSet\Services\";

        /// <summary>
        /// Start type of the named service: "Stopped" when it is missing or disabled, "Manual" for a
        /// manual start, "Automatic" otherwise.
        /// </summary>
        public static string getStatusWebClient(string serviceName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + serviceName))
            {
                object start = key == null ? null : key.GetValue("Start");
                if (!(start is int) || (int)start == 4)
                    return "Stopped";
                return (int)start == 3 ? "Manual" : "Automatic";
            }
        }

        /// <summary>
        /// "Warning" when the WebClient file size limit is below the 4 GB maximum (the default is
        /// 50 MB), "OK" otherwise.
        /// </summary>
        public static string getStatusSize(string valueName)
        {
            using (var key = Registry.LocalMachine.OpenSubKey(ServicesKey + @"WebClient\Parameters"))
            {
                object value = key == null ? null : key.GetValue(valueName);
                long limit = value is int ? (uint)(int)value : 50000000L;
                return limit < 0xFFFFFFFFL ? "Warning" : "OK";
            }
        }

        /// <summary>
        /// The user's IE connection setting as a hex string ("46-00-..."), or null when absent.
        /// </summary>
        public static string getRegistryValueIEConnectionSetting(string valueName, string sid)
        {
            using (var key = Registry.Users.OpenSubKey(sid + @"\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Connections"))
            {
                var value = key == null ? null : key.GetValue(valueName) as byte[];
                return value == null ? null : BitConverter.ToString(value);
            }
        }

        /// <summary>
        /// "Warning" when "Automatically detect settings" (flag 0x08 of byte 8) is on, which slows
        /// every WebDAV request; "OK" otherwise.
        /// </summary>
        public static string getStatusIE(string setting)
        {
            if (String.IsNullOrEmpty(setting))
                return "OK";
            var bytes = setting.Split('-');
            if (bytes.Length > 8 && (Convert.ToByte(bytes[8], 16) & 0x08) != 0)
                return "Warning";
            return "OK";
        }

        /// <summary>
        /// "OK" when the WebClient network provider is in the provider order, else "Missing".
        /// </summary>
        public static string GetRegistryValueForNetworkProvider()
        {
            using (var key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\NetworkProvider\Order"))
            {
                var order = key == null ? null : key.GetValue("ProviderOrder") as string;
                if (order != null && Array.Exists(order.Split(','), p => p.Trim().Equals("webclient", StringComparison.OrdinalIgnoreCase)))
                    return "OK";
                return "Missing";
            }
        }
    }
}
