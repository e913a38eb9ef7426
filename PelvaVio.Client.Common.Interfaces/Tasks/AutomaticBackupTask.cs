/*
 * Hands an IBackupItem to the automatic-backup UI task and owns it until Dispose releases it.
 */
using System;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class AutomaticBackupTask : IUITaskContext, IDisposable
	{
		private IBackupItem _item;

		public AutomaticBackupTask(IWin32Window owner, IBackupItem backupItem) :
			base(owner, CommonTasks.AutomaticBackup)
		{
			_item = backupItem;
		}

		public IBackupItem BackupInfo
		{
			get{return _item;}
		}

		public void Dispose()
		{
			if(_item != null)
			{
				_item.Dispose();
				// Nulling the field makes a second Dispose skip the item; BackupInfo then returns
				// null.
				_item = null;
			}
		}
	}
}
