using System;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.FileBackup.UI
{
  class TextUtils
  {
    /// <summary>
    /// Static function to create text for display
    /// the last date stamp of a backup.
    /// </summary>
    /// <param name="item">Backup item.</param>
    /// <returns>Text for that item.</returns>
    public static string LastBackupTimeAsString(IBackupItem item)
    {
      // Any exception from the item or resources is caught and its message shown as the text, so
      // this never throws to the caller.
      try
      {
        // Read number of backups.
        if (item.NumberOfBackups < 1)
          return Resources.Never;

        // Get the timespan for this backup.
        TimeSpan span = DateTime.Now - item.LastBackup;

        // Calculate the time for this.
        return Resources.LastBackupText((int)span.TotalDays, item.LastBackup.ToString("g"));
      }//try
      catch (Exception eu)
      {
        // Return an error message.
        return eu.Message;
      }//catch (Exception eu)
    }//public static string LastBackupTimeAsString(IBackupItem item)

  }//class TextUtils
}
