/*
 * Supplies a device identifier for the current user, stored in that user's registry. On the first
 * read, UniqueId finds no stored value, makes a random GUID and hashes it with MD5. It then
 * formats the digest as dashed hex and writes it back. Later reads return the stored string
 * unchanged. Any failure is logged and rethrown to the caller.
 */
using System;
using System.Globalization;
using System.Management;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.BusinessObjects
{
    public static class LockToken
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        private const string Keyname = @"HKEY_CURRENT_USER\Software\BelnoRenCorporation\Device";
        private const string ValueName = "ID";

        public static string UniqueId
        {
            get
            {
                try
                {
                    // A missing key gives null, a missing value gives the empty default, and a
                    // non-string value becomes null through the as-cast. All three reach the
                    // IsNullOrEmpty check and lead to a new ID.
                    string id = Registry.GetValue(Keyname, ValueName, string.Empty) as string;

                    if (!string.IsNullOrEmpty(id))
                        return id;

                    // The ID comes from a new GUID rather than from the hardware, so deleting the
                    // registry value gives a different ID on the next read.
                    id = GetHash(GetUniqueId());
                    Registry.SetValue(Keyname, ValueName, id);

                    return id;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    throw;
                }
            }
        }

        private static string GetCpu()
        {
            string cpuInfo = "";
            ManagementClass managClass = new ManagementClass("win32_processor");
            ManagementObjectCollection managCollec = managClass.GetInstances();

            foreach (ManagementBaseObject managObj in managCollec)
            {
                if (cpuInfo == "")
                {
                    // Only the first processor instance's processorID is kept, because the loop
                    // breaks after reading it.
                    cpuInfo = managObj.Properties["processorID"].Value.ToString();
                    break;
                }
            }
            return cpuInfo;
        }        

        private static string GetVolumeSerial(string drive)
        {
            // drive is a bare letter, so "C" builds the path win32_logicaldisk.deviceid="C:".
            ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"" + drive + ":\"");
            disk.Get();

            string volumeSerial = disk["VolumeSerialNumber"].ToString();
            disk.Dispose();

            return volumeSerial;
        }

        private static string GetUniqueId()
        {
            string uniqueId = Guid.NewGuid().ToString();

            return uniqueId;
        }

        //Convert Byte[] to Hex
        private static string GetHexString(byte[] bt)
        {
            string hexString = string.Empty;
            // Each byte becomes two uppercase hex digits, high nibble first, with a dash after
            // every second byte except the last. Byte 0x3C gives n2=3 and n1=12, written "3C". A
            // 16-byte MD5 digest yields 32 digits in eight groups of four.
            for (int i = 0; i < bt.Length; i++)
            {
                byte b = bt[i];
                int n = b;
                int n1 = n & 15;
                int n2 = (n >> 4) & 15;
               
                if (n2 > 9)
                    hexString += ((char) (n2 - 10 + 65)).ToString(CultureInfo.InvariantCulture);
                else
                    hexString += n2.ToString();
               
                if (n1 > 9)
                    hexString += ((char) (n1 - 10 + 65)).ToString(CultureInfo.InvariantCulture);
                else
                    hexString += n1.ToString(CultureInfo.InvariantCulture);
               
                if ((i + 1) != bt.Length && (i + 1)%2 == 0)
                    hexString += "-";
            }
            return hexString;
        }

        private static string GetHash(string s)
        {
            MD5 sec = new MD5CryptoServiceProvider();
            ASCIIEncoding enc = new ASCIIEncoding();

            // ASCII encoding is enough here, because a default GUID string holds only hex digits
            // and dashes.
            byte[] bt = enc.GetBytes(s);
            return GetHexString(sec.ComputeHash(bt));
        }
    }
}
