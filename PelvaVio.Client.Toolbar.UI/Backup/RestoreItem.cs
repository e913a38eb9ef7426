/*
 * Offers restore only; backup members throw NotSupportedException. Building a restore task first
 * acquires a collection from the managed temp file service (files matching "*.nd" in the item's
 * Directory and Pattern). It then wraps that collection, the image and the database in a
 * RestoreCommand, exposed as a task delegate.
 */
using System;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Services;
using System.IO;
using PelvaVio.Client.Common.UI;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
	class RestoreItem : BackupBase, IBackupItem
	{
		internal RestoreItem(IApplicationContextBackup database)
			: base(database)
		{ }

		#region IBackupItem Members

		public bool CanPerform
		{
			get { return true; }
		}

		public bool CanBackupNow
		{
			// Throws rather than returning false, so callers must not ask this item whether a
			// backup can run.
			get { throw new NotSupportedException(); }
		}

		public bool CanRestoreNow
		{
			get { return true;  }
		}

		public ExecuteTaskDelegate CreateBackupTask(string name, bool keepforever, bool automatic)
		{
			throw new NotSupportedException();
		}

		public ExecuteTaskDelegate CreateRestoreTask(IBackupImage backupImage)
		{
			RetryBackupRestoreLock();
			// Both `as` casts give null instead of throwing when the image is not a BackupImage or
			// the collection is not an IManagedRestoreCollection.
			ExecuteTaskDelegate rv = new BackupRestoreAction(new RestoreCommand(backupImage as BackupImage, Database, Collection as IManagedRestoreCollection)).Execute;
			// The collection now belongs to the command; clearing the field keeps this item from
			// reusing it, so each task acquires its own.
			Collection = null;
			return rv;
		}
		#endregion
		#region BackupBase Members

		public void RetryBackupRestoreLock()
		{
			CreateCollection();
		}

		protected override IAcquiredCollection CreateCollectionInternal()
		{
			IManagedTempFileService service = ServiceManager.Instance.Get<IManagedTempFileService>();
			IManagedRestoreCollection collection = service.SaveCollectionTo(this.Directory, Pattern, new string[] { "*.nd" });
			return collection;
		}
		#endregion
	}
}
