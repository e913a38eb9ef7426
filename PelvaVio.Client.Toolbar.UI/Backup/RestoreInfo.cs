/*
 * Mirrors BackupInfo for restore, listing one restore item for each database returned by
 * GetVerifiedDatabases(false). The list is filled lazily on first read and rebuilt on Refresh.
 * Clear disposes every item and runs on both Refresh and Dispose. Reads and changes of the list
 * all happen under a lock on the instance.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.Backup
{
  internal class RestoreInfo : IBackupInfo, IDisposable
  {
    private List<IBackupItem> _items;

    internal RestoreInfo()
    {
    }

    public IEnumerable<IBackupItem> BackupItems
    {
      get
      {
        lock ( this )
        {
          if ( _items == null )
          {
            Fill();
          }
          // A copy is returned, so enumeration survives a later Refresh that disposes the current
          // items.
          return _items.ToArray();
        }
      }
    }

    public string ItemType
    {
      get { return Resources.Company; }
    }

    public void Refresh()
    {
      Clear();
      Fill();
    }

    public void Dispose()
    {
      Clear();
    }

    private void Fill()
    {
      lock ( this )
      {
        List<IBackupItem> items = new List<IBackupItem>();
        foreach ( IApplicationContextBackup database in PelvaVio.ServiceManager.Instance.Get<ContextManagement.Interfaces.IContextManager>().GetVerifiedDatabases( false ) )
        {
          items.Add( new RestoreItem( database ) );
        }
        _items = items;
      }
    }

    private void Clear()
    {
      lock ( this )
      {
        if ( _items != null )
        {
          foreach ( IDisposable item in _items )
          {
            item.Dispose();
          }
          _items.Clear();
        }
        _items = null;
      }
    }
  }

}
