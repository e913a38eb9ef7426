/*
 * Shared state for the backup and restore items of one database. The constructor loads the backup
 * images stored in the database's folder and sorts them newest first, which LastBackup relies on.
 * Subclasses supply CreateCollectionInternal. CreateCollection disposes any earlier collection
 * before taking a new one, and Dispose releases whatever collection is still held. Location,
 * Folder, Pattern and PrimaryFile read through to the database backup record.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.ContextManagement;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;
using PelvaVio;
using System.IO;
using PelvaVio.Core.Configuration;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Toolbar.UI
{
  internal abstract class BackupBase : IDisposable
  {
    private bool _firstTime = true;

    private IApplicationContextBackup _database;
    private List<IBackupImage>        _images;
    private bool                      _automaticKeepForever;
    private IAcquiredCollection       _collection;

    protected abstract IAcquiredCollection CreateCollectionInternal();


    internal string Folder
    {
      get { return _database.Folder; }
    }

    internal string Directory
    {
      get { return _database.Directory; }
    }

    internal string Pattern
    {
      get { return _database.FilePattern; }
    }

    /// <summary>
    /// Read-once flag: the first read returns true and clears it, so every later read returns
    /// false.
    /// </summary>
    internal bool FirstTime
    {
      get
      {
        bool value = _firstTime;
        _firstTime = false;
        return value;
      }
    }

    internal IApplicationContext Database
    {
      get { return _database.Context; }
    }

    internal string DatabaseName
    {
      get { return _database.Context.Name; }
    }

    internal BackupBase( IApplicationContextBackup database )
    {
      _database = database;
      _images = new List<IBackupImage>();
      foreach ( DocInfoInfo doc in DocInfoList.GetChildDocuments( Folder ) )
      {
        _images.Add( new Backup.BackupImage( doc ) );
      }
      _images.Sort( new BackupCompare() );
    }

    public bool AutomaticKeepForever
    {
      get { return _automaticKeepForever; }
    }

    public virtual bool Confirm
    {
      // True when the location already holds files matching the database's file pattern.
      get { return System.IO.Directory.GetFiles( Location, _database.FilePattern ).Length > 0; }
    }

    public virtual string Location
    {
      get { return _database.Directory; }
      set 
      {
        // Checks that the directory exists before storing it on the database record.
        BelnoRen.Client.DirectoryDoesNotExistException.Assert( System.IO.Directory.Exists( value ), value );
        _database.Directory = value; 
      }
    }

    public string VaultName
    {
      get { return Database.VaultName; }
    }

    public string VaultId
    {
      get { return Database.VaultId; }
    }

    public string ManageUrl
    {
      get
      {
        IConfigurationManagerEx config = ServiceManager.Instance.Get<IConfigurationManagerEx>();
        // The portal base address and the relative format come from configuration, with built-in
        // defaults. The escaped folder and user id are substituted for {0} and {1}, and the result
        // is resolved against the base address.
        Uri url = new Uri( config.GetAppProperty( "PortalUrl", "http://portal.example/" ) );
        string resource = config.GetAppProperty( "ManageRelative", "users/secure/FolderBackups.aspx?id={0}&uid={1}" );
        UserInfo user = UserInfo.Get();
        url = new Uri( url, string.Format( resource, Uri.EscapeDataString( Folder ), Uri.EscapeDataString( user.Id.ToString() ) ) );
        return url.AbsoluteUri;
      }
    }

    public IEnumerable<IBackupImage> BackupImages
    {
      get { return _images; }
    }

    public string ItemName
    {
      get { return Database.Name; }
    }

    public string PrimaryFile
    {
      get { return _database.FilePath; }
    }

    public string ItemType
    {
      get { return Resources.Company; }
    }

    public DateTime LastBackup
    {
      get
      {
        // With no images the result is DateTime.MinValue. Otherwise index 0 is the newest image,
        // given the descending sort in the constructor.
        if ( NumberOfBackups == 0 )
        {
          return DateTime.MinValue;
        }
        return _images[ 0 ].BackupTime;
      }
    }

    public int NumberOfBackups
    {
      get { return _images.Count; }
    }

    public void Dispose()
    {
      if ( _collection != null )
      {
        _collection.Dispose();
        _collection = null;
      }
    }

    protected void CreateCollection()
    {
      if ( _collection != null )
        _collection.Dispose();
      _collection = CreateCollectionInternal();
    }

    protected IAcquiredCollection Collection
    {
      get { return _collection; }
      // The setter stores the new value without disposing the old one, so a subclass can hand the
      // collection off, as BackupItem does after building a backup command.
      set { _collection = value; }
    }
  }
}
