using System;
using Microsoft.Win32;

namespace PelvaVio.Client.CaptureOnTouch
{
    /// <summary>
    /// The output choice of one CaptureOnTouch job: the scanned PDF files go to the active BelnoRen
    /// window, or to the BelnoRen Inbox. Kept per job id under the user's BelnoRen options.
    /// </summary>
    public class PluginSetting
    {
        private const string SettingsKey = @"Software\BelnoRenCorporation\CaptureOnTouch";

        public bool AttachToInbox { get; set; }

        /// <summary>The setting stored for the job id, or null when the id is unknown.</summary>
        public static PluginSetting Load(Guid id)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey + "\\" + id.ToString("B")))
            {
                if (key == null)
                    return null;

                return new PluginSetting { AttachToInbox = Convert.ToInt32(key.GetValue("AttachToInbox", 0)) != 0 };
            }
        }

        public void Save(Guid id)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SettingsKey + "\\" + id.ToString("B")))
            {
                key.SetValue("AttachToInbox", AttachToInbox ? 1 : 0, RegistryValueKind.DWord);
            }
        }

        /// <summary>Removes the job id's setting; false when the id is unknown.</summary>
        public static bool Delete(Guid id)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(SettingsKey, true))
            {
                if (key == null || Array.IndexOf(key.GetSubKeyNames(), id.ToString("B")) < 0)
                    return false;

                key.DeleteSubKey(id.ToString("B"));
                return true;
            }
        }
    }
}
