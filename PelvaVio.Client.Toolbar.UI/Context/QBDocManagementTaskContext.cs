/*
 * Document-management context bound to one item's data details. Permissions come from the details,
 * except that Delete and Write are always granted while the item's state is Open. Documents,
 * CreateDocUpload and Refresh require Enabled, which means the details are present and not Closed;
 * otherwise they throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using System.Windows.Forms;
using PelvaVio.Core;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI.Context
{
  internal class QBDocManagementTaskContext : DocManagementTaskContext, IDisposable
  {
    private IItemDataDetails _details;

    public QBDocManagementTaskContext( IWin32Window owner, IItemDataDetails details )
      : base( owner, details.Queue )
    {
      ParameterChecker.NotNull( details );
      _details = details;
    }

    public override bool Create
    {
      get { return _details.Create; }
    }

    public override bool Delete
    {
      get
      {
        if ( _details.State == DataState.Open )
          return true;
        return _details.Delete;
      }
    }

    public override bool Read
    {
      get { return _details.Read; }
    }

    public override bool Write
    {
      get
      {
        if ( _details.State == DataState.Open )
          return true;
        return _details.Write;
      }
    }

    public override DocUpload CreateDocUpload()
    {
      if ( !Enabled )
      {
        throw new InvalidOperationException();
      }
      return _details.CreateDocUpload();
    }

    public override IDocInfoEnumerator Documents
    {
      get
      {
        if ( !Enabled )
        {
          throw new InvalidOperationException();
        }
        return _details.Documents;
      }
    }

    public override void Refresh()
    {
      if ( !Enabled )
      {
        throw new InvalidOperationException();
      }
      _details.Refresh();
      // Publishing after the refresh hands subscribers the re-read details.
      new PostDataDetails( _details ).Publish();
    }

    public override string OperationName
    {
      // The title is looked up from the name of the item's object type.
      get { return Resources.DocumentTitle( _details.Id.ObjectType.ToString() ); }
    }

    public override string OperationType
    {
      get { return _details.WindowTitle.Text; }
    }

    public override bool Enabled
    {
      get { return _details != null && _details.State != DataState.Closed; }
    }

    public override void RequestAttach()
    {
      // Attach requests carry the host information of the item's application.
      RequestAttachEventArgs.Publish( this, _details.ApplicationDetails.HostInfo );
    }

    public override string GetFolderId()
    {
      return _details.Folder;
    }

    public void Dispose()
    {
    }
  }
}
