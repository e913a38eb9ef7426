/*
 * Represents one QuickBooks company file as an application context. It holds the file path, name,
 * server Id, backup countdown and vault details, and two databases are equal when their file paths
 * match. It round-trips through a property container for user configuration, and setting a
 * property raises PropertyChanged, which marks the object dirty. Opening and closing publish
 * events, and closing also requests a backup when the role permits it. Association reads and
 * writes go through a data access object from IContextDataLayer.
 */
using System;
using System.ComponentModel;
using System.IO;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.Configuration;

namespace PelvaVio.Client.QuickBooks
{
   [Serializable]
   public class QuickBooksDatabase : IApplicationContext, INotifyPropertyChanged, IQuickBooksPath
   {
      /// <summary>
      /// Configuration path holding one boolean item per Id, recording that the database has
      /// already been offered for auto-add.
      /// </summary>
      private const string RootStorage = @"QuickBooks\SignedInNotProvisoned";
      /// <summary>
      /// Set by AddChange whenever a property setter raises PropertyChanged; only the IsDirty
      /// setter clears it.
      /// </summary>
      bool _isDirty = false;

      object _lock = new object();

      string _filePath;
      string _name;
      string _id;
      int _backupTimes;
      int _backupDownCount;
      bool _backupsOn;
      string _vaultName;
      string _vaultId;
      private bool _automaticBackup;

      /// <summary>
      /// Every constructor chains here, so the dirty handler is always attached and PropertyChanged
      /// is never null inside the setters.
      /// </summary>
      QuickBooksDatabase()
      {
         this.PropertyChanged += this.AddChange;
      }

      /// <summary>
      /// With no Id, Associated is false; backups are off and both counters start at 0.
      /// </summary>
      public QuickBooksDatabase
         (string filePath, string name)
         : this(filePath, name, null, 0, false, null, null)
      {

      }

      /// <summary>
      /// Takes a new path and name but copies every other setting, including AutomaticKeepForever,
      /// from the given database. The seven-argument constructor instead resets that setting to
      /// false.
      /// </summary>
      public QuickBooksDatabase(string filePath, string name, QuickBooksDatabase database) 
         : this()
      {
         _filePath = filePath;
         _name = name;
         _id = database._id;
         _backupTimes = database._backupTimes;
         _backupDownCount = database._backupDownCount;
         _backupsOn = database._backupsOn;
         _vaultName = database._vaultName;
         _vaultId = database._vaultId;
         _automaticBackup = database.AutomaticKeepForever;
      }

      public QuickBooksDatabase
         (string filePath,
          string name,
          string id,
          int backupTimes,
          bool backupsOn,
          string vaultId,
          string vaultName)
         :this()
      {
         _filePath = filePath;
         _name = name;
         _id = id;
         _backupTimes = backupTimes;
         _backupsOn = backupsOn;
         // The countdown starts full. For example, with backupTimes 3, the third ShouldBackup call
         // is the first to return true.
         _backupDownCount = _backupTimes;
         _vaultId = vaultId;
         _vaultName = vaultName;
         _automaticBackup = false;

      }

      /// <summary>
      /// The form its callers use (a connection type where this version keeps the backup count):
      /// QuickBooks is always reached through the default local connection, so the type is not
      /// kept, and the backup count starts at zero as for a new database.
      /// </summary>
      public QuickBooksDatabase
         (string filePath,
          string name,
          string id,
          Interop.QBFC7.ENConnectionType connectionType,
          bool backupsOn,
          string vaultId,
          string vaultName)
         : this(filePath, name, id, 0, backupsOn, vaultId, vaultName)
      {
      }

      /// <summary>
      /// Produces the format read back by the container constructor, in a container named by Id.
      /// AutomaticKeepForever is not stored, so a reloaded database has it false until Update runs.
      /// </summary>
      public IPropertyContainer AsPropertyContainer()
      {
         var  properties = new IPropertyItem[]
            {
               new PropertyItem("FilePath", _filePath),
               new PropertyItem("Name", _name),
               new PropertyItem("BackupTimes", _backupTimes.ToString()),
               new PropertyItem("BackupDownCount", _backupDownCount.ToString()),
               new PropertyItem("BackupsOn", _backupsOn.ToString()),
               new PropertyItem("Id", _id),
               new PropertyItem("VaultId", _vaultId),
               new PropertyItem("VaultName", _vaultName),
            };
         return new PropertyContainer(Id, properties, new IPropertyContainer[0]);
      }
      
      public QuickBooksDatabase(IPropertyContainer container)
         : this()
      {
         _filePath = container.GetItem("FilePath");
         _name = container.GetItem("Name");
         // int.Parse and bool.Parse throw on a null or malformed value, failing the whole load.
         // The vault items are optional and read with TryGetItem.
         _backupTimes = int.Parse(container.GetItem("BackupTimes"));
         _backupDownCount = int.Parse(container.GetItem("BackupDownCount"));
         _backupsOn = bool.Parse(container.GetItem("BackupsOn"));
         _id = container.GetItem("Id");
         container.TryGetItem("VaultId", out _vaultId);
         container.TryGetItem("VaultName", out _vaultName);
      }

      public bool Associated
      {
         get
         {
            return !string.IsNullOrEmpty(_id);
         }
      }

      public string VaultName
      {
         get
         {
            return _vaultName;
         }
      }

      public string VaultId
      {
         get
         {
            return _vaultId;
         }
      }

      public string FilePath
      {
         get
         {
            return _filePath;
         }
      }

      /// <summary>
      /// For example, "C:\Files\Acme.qbw" gives "Acme.*". Without a path, the name is used, as in
      /// "Acme.*".
      /// </summary>
      public string FilePattern
      {
         get
         {
            return string.IsNullOrEmpty(FilePath)
               ? Name + ".*"
               : Path.ChangeExtension(Path.GetFileName(FilePath), ".*");
         }
      }

      public bool AutomaticKeepForever
      {
         get { return _automaticBackup; }
      }

      public string Directory
      {
         get
         {
            return Path.GetDirectoryName(_filePath);
         }
         set
         {
            // Keeps the file name and replaces only the folder, so "C:\Old\Acme.qbw" set to
            // "D:\New" becomes "D:\New\Acme.qbw". No change event is raised, so the object is not
            // marked dirty.
            _filePath = Path.Combine(value, Path.GetFileName(_filePath));
         }
      }

      public string Name
      {
         get
         {
            return _name;
         }
      }

      public string Id
      {
         get { return _id; }
      }

      public bool BackupsOn
      {
         get
         {
            return _backupsOn;
         }
         set
         {
            _backupsOn = value;
            // Unlike the other setters, this one raises the change event even when the value is
            // unchanged.
            PropertyChanged(
               this,
               new PropertyChangedEventArgs("BackupsOn"));
         }
      }

      public int BackupTimes
      {
         get
         {
            return _backupTimes;
         }
         set
         {
            if (_backupTimes == value)
            {
               return;
            }
            _backupTimes = value;
            // Resetting the countdown through its property raises the "BackupDownCount" change
            // before the "BackupTimes" change.
            BackupDownCount = _backupTimes;
            PropertyChanged(
               this,
               new PropertyChangedEventArgs("BackupTimes"));
         }
      }

      public int BackupDownCount
      {
         get
         {
            return _backupDownCount;
         }
         set
         {
            if (_backupDownCount == value)
            {
               return;
            }
            _backupDownCount = value;
            PropertyChanged(
               this,
               new PropertyChangedEventArgs("BackupDownCount"));
         }
      }

      public bool IsDirty
      {
         get
         {
            return _isDirty;
         }
         set
         {
            _isDirty = value;
         }
      }

      /// <summary>
      /// Returns false without touching the counter when backups are off. Otherwise it decrements,
      /// clamps at 0 and returns true at 0. With BackupTimes 2, the calls give 1 (false) and then 0
      /// (true), and it stays true until OnSuccessfulBackup resets the counter. Fields are written
      /// directly, so no dirty flag is set.
      /// </summary>
      public bool ShouldBackup()
      {
         if (!_backupsOn)
         {
            return false;
         }
         _backupDownCount--;
         if (_backupDownCount < 0)
         {
            _backupDownCount = 0;
         }

         return _backupDownCount == 0;
      }

      public void OnSuccessfulBackup()
      {
         _backupDownCount = _backupTimes;
      }

      public void Postpone()
      {
         if (!_backupsOn)
         {
            return;
         }
         // Setting the counter to 1 makes the next ShouldBackup call return true.
         _backupDownCount = 1;
      }

      public void Update(AppContextInfo appContext)
      {
         // Refreshes the vault and keep-forever settings from the server, writing fields directly
         // without marking the object dirty.
         _vaultId = appContext.ParentId;
         _vaultName = appContext.ParentName;
         _automaticBackup = appContext.AutomaticKeepForever;
      }

      public event PropertyChangedEventHandler PropertyChanged;

      void AddChange(object sender, PropertyChangedEventArgs args)
      {
         _isDirty = true;
      }

      private static PelvaVio.Core.Log.ILog Logger = PelvaVio.Core.Log.LogManager.GetLogger();

      public void NotifyClose(Common.Interfaces.Events.HostInfo info)
      {
         // Order on close: post-data details for the file are published first, then the
         // CloseDatabase event, and then CloseDB runs directly with that event.
         var contextDetails = new QuickBooksDetails(FilePath, info);
         var d = new PostDataDetails(ServiceManager.Instance.Get<IItemDataDetailsFactory>().Create(contextDetails, ItemObjectIdentifier.NoneItemIdentifier(contextDetails)));
         d.Publish();
         var dbClosed = new CloseDatabase(info, this);
         dbClosed.Publish( this);
         CloseDB(this, dbClosed);
      }

      /// <summary>
      /// A backup request is published only when the context manager reports both access and a
      /// context, a "Backup" association exists, and the role can write to that record.
      /// </summary>
      void CloseDB(object sender, CloseDatabase close)
      {
         var ac = ServiceManager.Instance.Get<IContextManager>()[close.Context].Access;
         if (!ac.HasAccess || !ac.HasContext)
         {
            return;
         }
         string recordId;
         if (!ac.RoleInfo.AppContextInfo.TryGetAssociation("Backup", out recordId))
         {
            return;
         }
         if (!ac.RoleInfo.CanWrite(recordId))
         {
            return;
         }
         
         RequestBackupNowEventArgs.Publish(sender, close.Data.CreateBackup(recordId));
      }

      public void NotifyOpen(Common.Interfaces.Events.HostInfo info)
      {
         // Feature tracking records the open only when the file exists and has an Id. The open
         // event is published in every case.
         if (Exists && Associated)
         {
            Common.Interfaces.FeatureTracking.CreateOpenCompany().OnSuccess();
         }
         var dbOpened = new OpenDatabase(info, this);
         dbOpened.Publish(this);
      }

      /// <summary>
      /// Throws InvalidOperationException unless the details are QuickBooksDetails. The result
      /// shares this database's Id and backup settings.
      /// </summary>
      public IApplicationContext CreateFrom(IApplicationContextDetails dtls, string useName)
      {
         var details = dtls as QuickBooksDetails;
         if (details == null)
         {
            throw new InvalidOperationException();
         }
         return new QuickBooksDatabase(details.FilePath, useName, this);
      }

      IContextDataAccess CreateQBDataAccess(QuickBooksDatabase database)
      {
         return ServiceManager.Instance.Get<IContextDataLayer>().Create(database);
      }

      /// <summary>
      /// Delete and Write log and swallow failures, while ReadAssociation logs and rethrows. In
      /// each case the data access object is disposed by using.
      /// </summary>
      public void DeleteAssociation()
      {
         try
         {
            using (var data = CreateQBDataAccess(this))
            {
               data.DeleteAssociation(this);
            }
         }
         catch (Exception e)
         {
            Logger.Warn("Could not delete association", e);
         }
      }


      public string ReadAssociation(out string companyName)
      {
         try
         {
            using (var data = CreateQBDataAccess(this))
            {
               return data.ReadAssociation(this, out companyName);
            }
         }
         catch (Exception e)
         {
            Logger.Warn("Could not read association", e);
            throw;
         }
      }

      public void WriteAssociation()
      {
         try
         {
            using (var data = CreateQBDataAccess(this))
            {
               data.WriteAssociation(this);
            }
         }
         catch (Exception e)
         {
            Logger.Warn("Could not write association", e);
         }
      }

      IConfigurationManager ConfigurationManager
      {
         get { return ServiceManager.Instance.Get<IConfigurationManager>(); }
      }

      public void ClearLocalInformation()
      {
         // Removes the child container named by Id, which is the same name PersistLocalInformation
         // gives it through AsPropertyContainer.
         ConfigurationManager.DeleteUserContainer(string.Format(@"QuickBooks/LocalDatabases/Associated/{0}", Id));
      }

      public void PersistLocalInformation()
      {
         ConfigurationManager.SetUserProperties(@"QuickBooks/LocalDatabases/Associated", AsPropertyContainer());
      }

      public string ApplicationType
      {
         get { return "QuickBooks"; }
      }

      public bool Exists
      {
         get
         {
            return File.Exists(FilePath);
         }
      }

      /// <summary>
      /// Without an Id, this always returns true. With an Id, a stored flag that parses returns its
      /// negation. Otherwise the flag is stored as true and true is returned, so the first call
      /// answers true and later calls false. Any error also answers true.
      /// </summary>
      public bool ShouldTryToAutoAdd()
      {
         if (string.IsNullOrEmpty(Id))
         {
            return true;
         }

         try
         {
            var c = ServiceManager.Get<IConfigurationManager>();
            var properties = c.GetUserProperties(RootStorage);
            bool wasAdded = false;
            var itemValue = string.Empty;
            if (properties.TryGetItem(Id, out itemValue) && bool.TryParse(itemValue, out wasAdded))
            {
               return !wasAdded;
            }


            c.SetUserProperty(RootStorage, new PropertyItem(Id, true.ToString()));
            return true;
         }
         catch 
         {
         }
         return true;
      }


      public IApplicationContextRestore CreateRestore()
      {
         return new QuickBooksRestore(this);
      }

      public IApplicationContextBackup CreateBackup(string folder)
      {
         return new QuickBooksDatabaseBackup(this, folder);
      }

      #region implemented abstract members of IApplicationContext

      public AppContext CreateContext()
      {
         var appContext = AppContext.New();
         appContext.Name = Name;
         appContext.Type = ApplicationType;

         return appContext;
      }

      /// <summary>
      /// Uses the context returned by Save for its Id and parent. The result is a new database
      /// carrying the server Id and the parent as its vault, and this instance is left unchanged.
      /// </summary>
      public IApplicationContext Provision(AppContext context, int backupTimes, bool backupOn)
      {
         context = context.Save();

         var roleInfo = RoleInfo.Get(context.Id);

         new AccessContext(context.AppContextInfo, roleInfo);

         return 
         new QuickBooksDatabase(
            FilePath,
            Name,
            context.Id,
            backupTimes,
            backupOn,
            context.ParentId,
            context.ParentName);
      }

      #endregion

      /// <summary>
      /// Matches any IQuickBooksPath by exact file path using an ordinal, case-sensitive
      /// comparison, so "C:\A.qbw" and "c:\a.qbw" differ. GetHashCode hashes the same path, which
      /// keeps it consistent with Equals.
      /// </summary>
      public override bool Equals(object rhs)
      {
         var otherFile = rhs as IQuickBooksPath;
         return otherFile != null && this._filePath.Equals(otherFile.FilePath);
      }

      public override int GetHashCode()
      {
         return _filePath.GetHashCode();
      }

      #region IApplicationContext implementation

      public IApplicationContextDetails CreateDetails(Common.Interfaces.Events.HostInfo hst)
      {
         return new QuickBooksDetails(FilePath, hst);
      }

      #endregion
   }   
}
