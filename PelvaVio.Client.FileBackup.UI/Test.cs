using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.IO;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Constants;
using System.Threading;

namespace PelvaVio.Client.FileBackup.UI
{
  /// <summary>
  /// Class to test backup and restore task.
  /// </summary>
  static class Test
  {
    /// <summary>
    /// Automatic backup.
    /// </summary>
    public static void AutomaticBackup_UITask()
    {
      // Indexing the first entry throws when the documents folder holds no file of 1 MiB or less.
      AutomaticBackupTask backup = new AutomaticBackupTask(null, TestBackups[0]);
      backup.Show();
    }

    /// <summary>
    /// File backup.
    /// </summary>
    public static void FileBackup_UITask()
    {
      FileBackupTask backup = new FileBackupTask(
        null, "SAMPLE Backup to S-Vault", "Easily create a company backup and send it to S-Vault", new TestingBackupInfo());
      backup.Show();
    }

    /// <summary>
    /// File restore.
    /// </summary>
    public static void FileRestore_UITask()
    {
      FileRestoreTask restore = new FileRestoreTask(
        null, "SAMPLE Restore to S-Vault", "Easily create a company restore and send it to S-Vault", new TestingBackupInfo());
      restore.Show();
    }

    /// <summary>
    /// Static function to create a list of up to ten backups.
    /// </summary>
    private static IBackupItem[] TestBackups
    {
      get
      {
        // Build a list of 10 backups.
        List<IBackupItem> items = new List<IBackupItem>();
        // The post-decrement test lets exactly ten files through: total goes 10..1 on adds, and
        // the eleventh eligible file sees 0 and stops the loop.
        int total = 10;
        FileInfo checkinfo;
        // The property rereads the documents folder on every access, so each caller gets a fresh
        // array that can differ if files change; an empty folder yields an empty array.
        foreach( string s in Directory.GetFiles(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
        {
          // Get the file's info to make sure its not more than 1MB in size.
          checkinfo = new FileInfo(s);
          // Files over 1 MiB (1048576 bytes) are skipped before the count is checked, so large
          // files never use up one of the ten slots.
          if( checkinfo.Length > FileLimits.MB )
            continue;

          // Check the number of items.
          if( total-- <= 0 )
            break;

          // ok to add file.
          items.Add(new TestingBackupItem(s));
        }

        // return it.
        return items.ToArray();
      }

    }//private static IBackupItem[] TestBackups


    /// <summary>
    /// Matches ExecuteTaskDelegate so both backup and restore items can hand it back; it reports
    /// ten steps 50 ms apart, about half a second, then success.
    /// </summary>
    private static void Idle(IStatusComplete status)
    {
      try
      {
          // Clear everything.
          status.ClearStatus();

          // Report starting of tasks.
          status.ReportStatus(new StatusDetail("Task started..."));

          // Loop for half a second.
          for( int i = 0; i < 10; i++ )
          {
            // Progress runs 0 to 9 here and the final 10 of 10 is reported after the loop, so the
            // bar only reaches full once the wait is over.
            status.ReportProgress(new ProgressDetail(0, 10, i));
            Thread.Sleep(50);
          }

          // Report done.
          status.ReportProgress(new ProgressDetail(0, 10, 10));

          // Report task done.
          status.ReportStatus(new StatusDetail("Task completed..."));

          // Clear everything.
          status.ClearStatus();

          // Report complete task.
          status.ReportComplete(new CompleteDetail(CompleteStatus.Success));
      }
      catch( Exception ex )
      {
          // Any exception thrown while reporting is turned into a failed completion instead of
          // escaping the task thread.
          status.ReportComplete(new CompleteDetail(ex));
      }
    }//private static void Idle(IStatusComplete status)

    #region TestingBackupInfo
    /// <summary>
    /// Implementation of backup information.
    /// </summary>
    class TestingBackupInfo : IBackupInfo, IDisposable
    {

      #region Implementation
      #region IBackInfo
      /// <summary>
      /// Getter for backup information.
      /// </summary>
      public IEnumerable<IBackupItem> BackupItems { get { return _items; } }

      /// <summary>
      /// Getter for item type.
      /// </summary>
      public string ItemType { get { return "File"; } }

      /// <summary>
      /// Refresh the data.
      /// </summary>
      public void Refresh()
      {
        // Refresh the list.
        _items = Test.TestBackups;
      }//public void Refresh()

      #endregion

      /// <summary>
      /// Dispose everything.
      /// </summary>
      public void Dispose()
      {
      }//public void Dispose()
      #endregion

      /// <summary>
      /// The list is filled when the object is built, so the dialogs have items before Refresh is
      /// first called.
      /// </summary>
      IBackupItem[] _items = Test.TestBackups;

    }//class TestingBackupInfo : IBackupInfo, IDisposable
    #endregion

    #region TestingBackupItem
    /// <summary>
    /// Implementation of backup item.
    /// </summary>
    class TestingBackupItem : IBackupItem, IDisposable
    {
      bool _readonly;
      FileInfo _file;

      #region Construction
      /// <summary>
      /// Constructor 
      /// </summary>
      /// <param name="fullPath">File path.</param>
      public TestingBackupItem(string fullPath)
      {
        // Create the file.
        _file = new FileInfo(fullPath);
        // The read-only flag is cached here and only refreshed by RetryBackupRestoreLock, so
        // CanBackupNow and CanRestoreNow can go stale until then.
        _readonly = _file.IsReadOnly;
      }//public TestingBackupItem(string fullPath)
      #endregion

      #region Implementation

      #region Implementation of IBackupItem
      public string ManageUrl
      {
        get{return "http://www.belnoren.com";}
      }
      public string VaultName
      {
        get{return "Name";}
      }
      public string VaultId
      {
        // A new identifier is generated on every read, so two reads of the same item never compare
        // equal.
        get{return Guid.NewGuid().ToString();}
      }
      public bool AutomaticKeepForever
      {
        get{return false;}
      }
      /// <summary>
      /// Present the backup images.
      /// </summary>
      public IEnumerable<IBackupImage> BackupImages
      {
        // Each read builds three new images from the file's creation, write and access times, so
        // every item reports three backups.
        get{return new IBackupImage[] { 
          new TestingBackupImage(_file.CreationTime), 
          new TestingBackupImage(_file.LastWriteTime),
          new TestingBackupImage(_file.LastAccessTime)};}
      }

      /// <summary>
      /// Get the location of the file.
      /// </summary>
      public string Location 
      {
        get{return _file.FullName;}
        // The setter ignores the value; the location always follows the file path given at
        // construction.
        set{}
      }

      /// <summary>
      /// Getter to see if we can backup now.
      /// </summary>
      public bool CanBackupNow{get{return !_readonly;}}

      /// <summary>
      /// Getter to see if we can restore now.
      /// </summary>
      public bool CanRestoreNow{get{return !_readonly;}}

      /// <summary>
      /// Re-check to see if we can backup or restore.
      /// </summary>
      public void RetryBackupRestoreLock()
      {
        // Update the record.
        _file = new FileInfo(_file.FullName);
        // A new FileInfo is made because the old one keeps values read earlier and would not show
        // a changed attribute.
        _readonly = _file.IsReadOnly;
      }//public void RetryBackupRestoreLock()

      /// <summary>
      /// Create the backup task.
      /// </summary>
      public ExecuteTaskDelegate CreateBackupTask(string name, bool keepforever, bool automatic)
      {
        // Return our backup task.
        return new ExecuteTaskDelegate(Test.Idle);
      }

      /// <summary>
      /// Create the restore task.
      /// </summary>
      /// <param name="backupImage">Backup image we are restoring.</param>
      public ExecuteTaskDelegate CreateRestoreTask(IBackupImage backupImage)
      {
        // Return our restore task.
        return new ExecuteTaskDelegate(Test.Idle);
      }
      #endregion

      #region IBackupImageDisplay
      /// <summary>
      /// Getter to return the item name.
      /// </summary>
      public string ItemName { get { return _file.Name; } }

      /// <summary>
      /// Getter to return the item type.
      /// </summary>
      public string ItemType { get { return "File"; } }

      /// <summary>
      /// Getter to return the last backup.
      /// </summary>
      public DateTime LastBackup { get { return _file.LastWriteTime; } }

      /// <summary>
      /// Getter to return number of backups.
      /// </summary>
      public int NumberOfBackups { get { return new List<IBackupImage>(BackupImages).Count; } }

      #endregion

      #region IDisposable
      /// <summary>
      /// Cleanup.
      /// </summary>
      public void Dispose()
      {
      }//public void Dispose()
      #endregion

      /// <summary>
      /// Always true, so any confirmation step is always requested for these items.
      /// </summary>
      public bool Confirm{ get{ return true; } }

      #endregion


    }//class TestingBackupItem : IBackupItem, IDisposable
    #endregion

    #region TestingBackupImage
    class TestingBackupImage : IBackupImage
    {
      DateTime _when;

      public TestingBackupImage(DateTime backupTime)
      {
        // Store the resulting time.
        _when = backupTime;
      }//public TestingBackupImage(DateTime backupTime)

      #region IBackupImage Implementation
      public DateTime BackupTime
      { get{return _when;}}

      public string Name
      {get{return "Name";}}

      #endregion
    }//class TestingBackupImage : IBackupImage
    #endregion

  }//class Test
}
