/*
 * Describes backup sources for the backup UI. Each IBackupInfo groups IBackupItem entries of one
 * type and can refresh them. Each item reports its history and whether backup or restore can run
 * now, and lists its images. Items build backup and restore tasks instead of running them.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Client.BusinessObjects;

namespace PelvaVio.Client.Common.Interfaces
{
	public interface IBackupInfo : IDisposable
	{
		string ItemType { get; }
		IEnumerable<IBackupItem> BackupItems { get; }
		void Refresh();
	}

	public interface IBackupItem : IDisposable
	{
		bool Confirm { get; }
		string ItemType { get; }
		string ItemName { get; }
		DateTime LastBackup { get; }
		int NumberOfBackups { get; }
		bool CanBackupNow { get; }
		bool CanRestoreNow { get; }
		void RetryBackupRestoreLock();
		IEnumerable<IBackupImage> BackupImages { get; }
		/// <summary>
		/// Returns a task delegate for the task system to run; keepforever and automatic shape the
		/// backup it makes.
		/// </summary>
		ExecuteTaskDelegate CreateBackupTask(string name, bool keepforever, bool automatic);
		ExecuteTaskDelegate CreateRestoreTask(IBackupImage backupImage);

		string VaultName { get; }

		string VaultId { get; }

		string ManageUrl { get; }

		bool AutomaticKeepForever { get; }

		/// <summary>
		/// The only settable member of the item.
		/// </summary>
		string Location { get; set; }
	}

	public interface IBackupImage
	{
		string Name { get; }
		DateTime BackupTime { get; }
	}
}
