/*
 * Orders backup images newest first by negating DateTime.Compare on their backup times.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Toolbar.UI
{
  internal class BackupCompare : IComparer<IBackupImage>
  {
    public int Compare(IBackupImage x, IBackupImage y)
    {
      return DateTime.Compare(x.BackupTime, y.BackupTime) * -1;
    }
  }
}
