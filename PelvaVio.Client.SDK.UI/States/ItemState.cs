/*
 * State for an existing item. The constructor fetches ItemDetailInfo from the context's AppContext
 * using the item's metadata, name and description, and the view permissions come from its folder
 * and inbox read access. Every transition refreshes these details before the base class stores the
 * context.
 */
using System;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.SDK.UI.States
{
  internal class ItemState : BaseItemState
  {
    private readonly ItemDetailInfo _details;

    public ItemState(ApplicationContext context, SDKItemDetails details) : base(details)
    {
      _details = ItemDetailInfo.Fetch(context.AppContext
        , ItemDetails.CreateMetaData(),
                                  	ItemDetails.ObjectName, ItemDetails.ObjectDesc, false);
    }

    protected override IUserContext GetUserContext()
    {
      // Falls back to the base NullContext when no details were fetched.
      return _details == null ? base.GetUserContext() : _details.Context;
    }

    public override BaseState OnTransition(ApplicationContext context)
    {
      _details.Refresh();
      return base.OnTransition(context);
    }

    public override bool CanViewDocuments
    {
      get { return _details.FolderAccess.Read; }
    }

    public override bool CanViewNote
    {
      get { return _details.FolderAccess.Read; }
    }

    public override bool CanViewInbox
    {
      get { return _details.InboxAccess.Read; }
    }

    public override bool CanViewMessages
    {
      get { return true; }
    }

    /// <summary>
    /// A list object is always handed out, but the method returns true only when the matching read
    /// right holds.
    /// </summary>
    public override bool TryGetDocuments(out IContextDocumentList documentList)
    {
      documentList = new ContextDocumentList(_details);

      return CanViewDocuments;
    }

    public override bool TryGetNotes(out IContextNoteList noteList)
    {
      noteList = new ContextNoteList(_details);

      return CanViewNote;
    }

    public override bool TryGetInbox(out IContextDocumentList documentList)
    {
      documentList = new InboxDocumentList(_details);

      return CanViewInbox;
    }

    public override bool TryGetMessages(out IContextNoteList messageList)
    {
      // No message list is ever supplied here, so BaseState's GetMessages returns an EmptyNoteList
      // for this state, even though CanViewMessages is true.
      messageList = null;

      return false;
    }
  }
}
