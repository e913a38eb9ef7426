namespace PelvaVio.Client.FileBackup.UI
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of PelvaVio.Client.FileBackup.UI, read from the embedded
    /// PelvaVio.Client.FileBackup.UI.Resources.resources.
    /// </summary>
    internal static class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.FileBackup.UI.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Start the backup automatically next time, without asking</summary>
        internal static string AutoStartBackupChkBx { get { return ResourceManager.GetString("AutoStartBackupChkBx"); } }

        /// <summary>Backing up {0}...</summary>
        internal static string BackingUpFile(object name)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("BackingUpFile"), name);
        }

        /// <summary>Looks up a localized string similar to The backup could not be completed.</summary>
        internal static string BackupFailed { get { return ResourceManager.GetString("BackupFailed"); } }

        /// <summary>Looks up a localized string similar to Backup failed</summary>
        internal static string BackupFailedTitle { get { return ResourceManager.GetString("BackupFailedTitle"); } }

        /// <summary>Looks up a localized string similar to Backup Now</summary>
        internal static string BackupNow { get { return ResourceManager.GetString("BackupNow"); } }

        /// <summary>Looks up a localized string similar to Backup in progress...</summary>
        internal static string BackupProgress { get { return ResourceManager.GetString("BackupProgress"); } }

        /// <summary>Looks up a localized string similar to Cancelled</summary>
        internal static string Cancelled { get { return ResourceManager.GetString("Cancelled"); } }

        /// <summary>Looks up a localized string similar to Collecting backup information, please wait...</summary>
        internal static string CollectingBackupInfo { get { return ResourceManager.GetString("CollectingBackupInfo"); } }

        /// <summary>Looks up a localized string similar to Collecting restore information, please wait...</summary>
        internal static string CollectingRestoreInfo { get { return ResourceManager.GetString("CollectingRestoreInfo"); } }

        /// <summary>The folder "{0}" does not exist. Do you want to create it?</summary>
        internal static string CreateDirectory(object folder)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("CreateDirectory"), folder);
        }

        /// <summary>Looks up a localized string similar to Automatic Backup</summary>
        internal static string DefaultAutomaticBackupName { get { return ResourceManager.GetString("DefaultAutomaticBackupName"); } }

        /// <summary>Looks up a localized string similar to Failed</summary>
        internal static string Failure { get { return ResourceManager.GetString("Failure"); } }

        /// <summary>Last backup: {1} ({0} days ago)</summary>
        internal static string LastBackupText(object days, object time)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("LastBackupText"), days, time);
        }

        /// <summary>Looks up a localized string similar to Never backed up</summary>
        internal static string Never { get { return ResourceManager.GetString("Never"); } }

        /// <summary>Looks up a localized string similar to Close the files that are in use, then click Retry.</summary>
        internal static string NotReadyDesc { get { return ResourceManager.GetString("NotReadyDesc"); } }

        /// <summary>Looks up a localized string similar to Some files are in use and cannot be backed up now.</summary>
        internal static string NotReadyText { get { return ResourceManager.GetString("NotReadyText"); } }

        /// <summary>Looks up a localized string similar to Postpone</summary>
        internal static string Postpone { get { return ResourceManager.GetString("Postpone"); } }

        /// <summary>Looks up a localized string similar to The restored file will replace the current file in the destination folder. Do you want to continue?</summary>
        internal static string RestoreConfirm { get { return ResourceManager.GetString("RestoreConfirm"); } }

        /// <summary>Looks up a localized string similar to Restore</summary>
        internal static string RestoreFailedTitle { get { return ResourceManager.GetString("RestoreFailedTitle"); } }

        /// <summary>Looks up a localized string similar to Restore Now</summary>
        internal static string RestoreNow { get { return ResourceManager.GetString("RestoreNow"); } }

        /// <summary>Looks up a localized string similar to Restore in progress...</summary>
        internal static string RestoreProgress { get { return ResourceManager.GetString("RestoreProgress"); } }

        /// <summary>Looks up a localized string similar to Completed</summary>
        internal static string Success { get { return ResourceManager.GetString("Success"); } }

        /// <summary>{0}:</summary>
        internal static string TypeNameFormat(object itemType)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("TypeNameFormat"), itemType);
        }

        /// <summary>Looks up a localized string similar to The file is in use. The backup starts as soon as the file is closed, or click Postpone to back up later.</summary>
        internal static string WarningWaitingMessage { get { return ResourceManager.GetString("WarningWaitingMessage"); } }

        /// <summary>Looks up a localized string similar to Waiting for the file to be closed</summary>
        internal static string WarningWaitingTitle { get { return ResourceManager.GetString("WarningWaitingTitle"); } }

    }
}
