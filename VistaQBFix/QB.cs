/*
 * Makes the QuickBooks install and shared data folders writable for everyone. FixAcl reports
 * progress, gets the folder list from FindFolders and stops with an exception when the list is
 * empty. Otherwise it adds an inheritable full-control rule for the built-in Users group to each
 * folder and logs each one. FindFolders reads the install paths from the registry and adds the
 * shared data folder only when at least one install folder was found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace VistaQBFix
{
    /// <summary>
    /// The Vista fix for QuickBooks: its shared data folders get full control for all users, so a
    /// program started without elevation (QuickBooks, BelnoRen) can write there.
    /// </summary>
    internal static class QB
    {
        const string QuickBooksKey = @"SOFTWARE\Intuit\QuickBooks";

        /// <summary>
        /// Throws ApplicationException when no QuickBooks is installed.
        /// </summary>
        public static void FixAcl(StatusDelegate status)
        {
            status(25, Resources.CheckingQuickBooks);
            List<string> folders = FindFolders();
            if (folders.Count == 0)
                throw new ApplicationException(Resources.QuickBooksNotFound);

            // The group is looked up by its well-known SID rather than by name, so it works
            // whatever the system's language.
            SecurityIdentifier users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            for (int i = 0; i < folders.Count; i++)
            {
                status(30 + (20 * i) / folders.Count, Resources.FixingFolder, folders[i]);
                DirectorySecurity security = Directory.GetAccessControl(folders[i]);
                // The inheritance flags pass the rule on to subfolders and files. AddAccessRule
                // combines it with the rules the folder already has instead of replacing them.
                security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
                Directory.SetAccessControl(folders[i], security);
                Program.Log(string.Format("QB.FixAcl() - {0} fixed", folders[i]));
            }
            status(50, Resources.QuickBooksFixed);
        }

        /// <summary>
        /// QuickBooks' shared data folder (when QuickBooks is installed) and the install folders of
        /// the versions listed under HKLM\SOFTWARE\Intuit\QuickBooks.
        /// </summary>
        static List<string> FindFolders()
        {
            List<string> folders = new List<string>();
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(QuickBooksKey))
            {
                if (key == null)
                    return folders;
                // Expects the layout QuickBooks\version\flavor, with the install folder in the
                // flavor key's Path value.
                foreach (string version in key.GetSubKeyNames())
                {
                    using (RegistryKey versionKey = key.OpenSubKey(version))
                    {
                        foreach (string flavor in versionKey.GetSubKeyNames())
                        {
                            using (RegistryKey flavorKey = versionKey.OpenSubKey(flavor))
                            {
                                string path = flavorKey.GetValue("Path") as string;
                                // Empty paths and paths that no longer exist on disk are skipped,
                                // so every entry can be given an ACL.
                                if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                                    folders.Add(path);
                            }
                        }
                    }
                }
            }
            string shared = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Intuit\QuickBooks");
            // The shared folder is added only after an install folder was found, so an empty list
            // still means QuickBooks is not installed.
            if (folders.Count > 0 && Directory.Exists(shared))
                folders.Add(shared);
            return folders;
        }
    }
}
