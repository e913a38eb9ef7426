/*
 * Task context for CommonTasks.FileBackup that carries a title, a subtitle and a backup item to
 * whoever runs the task, all fixed at construction.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class FileBackupTask : IUITaskContext, IDisposable
    {
        private readonly string _ctxTitle;
        private readonly string _ctxSubTitle;
        private IBackupInfo _item;

        public FileBackupTask(IWin32Window owner, string title, string subTitle, IBackupInfo backupItem) : base(owner, CommonTasks.FileBackup)
        {
            _ctxTitle = title;
            _ctxSubTitle = subTitle;
            _item = backupItem;
        }

        public string ContextTitle
        {
            get { return _ctxTitle; }
        }

        public string ContextSubTitle
        {
            get { return _ctxSubTitle; }
        }

        public IBackupInfo BackupInfo
        {
            get { return _item; }
        }

        public void Dispose()
        {
            // Disposes the item once and clears the reference, so repeated Dispose calls do
            // nothing and BackupInfo returns null afterwards.
            if (_item != null)
            {
                _item.Dispose();
                _item = null;
            }
        }
    }
}
