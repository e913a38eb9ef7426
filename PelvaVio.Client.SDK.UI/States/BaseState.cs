using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.SDK.Implementation.Communications;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Client.SDK.UI.Implementation;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.States
{
  /// <summary>
  /// Base state class for Toolbar UI States
  /// </summary>
  internal class BaseState : IContextState
  {
    protected static readonly ILog Logger = LogManager.GetLogger();

    private readonly SDKItemDetails _details;

    /// <summary>
    /// States without an item carry SDKItemDetails.None.
    /// </summary>
    protected BaseState()
      : this(SDKItemDetails.None)
    {
    }

    protected BaseState(SDKItemDetails details)
    {
      _details = details;
    }

    #region IHandleTransitionEvents Members

    public SDKItemDetails ItemDetails
    {
      get { return _details; }
    }

    /// <summary>
    /// By default a transition keeps the current state; item states override this to capture the
    /// context.
    /// </summary>
    public virtual BaseState OnTransition(ApplicationContext context)
    {
      return this;
    }

    /// <summary>
    /// When the state refuses, callers get an empty list rather than null. This holds even when
    /// TryGetDocuments has produced a list but returned false.
    /// </summary>
    IContextDocumentList IContextState.GetDocuments()
    {
      IContextDocumentList docs;
      if (TryGetDocuments(out docs) == false)
        return new EmptyDocumentList();
      return docs;
    }

    IContextDocumentList IContextState.GetInbox()
    {
      IContextDocumentList inbox;
      if (TryGetInbox(out inbox) == false)
        return new EmptyDocumentList();
      return inbox;
    }

    IContextNoteList IContextState.GetMessages()
    {
      IContextNoteList msgs;
      if (TryGetMessages(out msgs) == false)
        return new EmptyNoteList();
      return msgs;
    }

    IContextNoteList IContextState.GetNotes()
    {
      IContextNoteList notes;
      if (TryGetNotes(out notes) == false)
        return new EmptyNoteList();
      return notes;
    }

    public virtual bool IsOpen
    {
      get { return true; }
    }

    /// <summary>
    /// Default transitions: close goes to ClosedState, no-access to NoAccessState, sign-out to
    /// SignOutState and network-down to NetworkDownState. Every other event keeps the current
    /// state.
    /// </summary>
    public virtual BaseState OnClosed()
    {
      return new ClosedState();
    }

    public virtual BaseState OnOpen(string applicationId, string title)
    {
      return this;
    }

    public virtual BaseState OnNoAccess()
    {
      return new NoAccessState();
    }

    public virtual BaseState OnSignIn()
    {
      return this;
    }

    public virtual BaseState OnSignOut()
    {
      return new SignOutState();
    }

    public virtual BaseState OnNetworkUp()
    {
      return this;
    }

    public virtual BaseState OnNetworkDown()
    {
      return new NetworkDownState();
    }

    public virtual BaseState OnNone()
    {
      return this;
    }

    public virtual BaseState OnNew(SDKItemDetails details)
    {
      return this;
    }

    public virtual BaseState OnItem(SDKItemDetails details)
    {
      return this;
    }

    public virtual void OnProvision()
    {
    }

    /// <summary>
    /// The default reads the live connection; item states pin this to On and NetworkDownState pins
    /// it to Off.
    /// </summary>
    public virtual ClientConnectionState ConnectionState
    {
      get { return Connection.ConnectionState; }
    }

    public virtual ContextAssociationState AssociationState
    {
      get { return ContextAssociationState.Unknown; }
    }

    /// <summary>
    /// Not virtual. It follows TryGetDocuments, and the &amp;&amp; keeps a null list from being
    /// dereferenced.
    /// </summary>
    public bool CanAttach
    {
      get
      {
        IContextDocumentList docs;
        return TryGetDocuments(out docs) && docs.CanAttach;
      }
    }

    /// <summary>
    /// Queries if the current state permits viewing item documents
    /// </summary>
    /// <returns>True if the current state permits viewing item documents</returns>
    public virtual bool CanViewDocuments
    {
      // Every view permission is false unless a state grants it.
      get { return false; }
    }

    /// <summary>
    /// Queries if the current state permits viewing inbox documents
    /// </summary>
    /// <returns>True if the current state permits viewing inbox documents</returns>
    public virtual bool CanViewInbox
    {
      get { return false; }
    }

    /// <summary>
    /// Queries if the current state permits viewing messages
    /// </summary>
    /// <returns>True if the current state permits viewing messages</returns>
    public virtual bool CanViewMessages
    {
      get { return false; }
    }

    /// <summary>
    /// Queries if the current state permits viewing notes
    /// </summary>
    /// <returns>True if the current state permits viewing notes</returns>
    public virtual bool CanViewNote
    {
      get { return false; }
    }

    /// <summary>
    /// Queries if the current state is a new item
    /// </summary>
    public virtual bool IsNewItem
    {
      get { return false; }
    }

    /// <summary>
    /// Tries to retrieve the method to get the item's documents
    /// </summary>
    /// <param name="documentList">Output parameter.  Returns the document list</param>
    /// <returns>True if the method was successfully retrieved, false otherwise</returns>
    public virtual bool TryGetDocuments(out IContextDocumentList documentList)
    {
      documentList = null;
      return false;
    }

    /// <summary>
    /// Tries to retrieve the method to get the user's inbox
    /// </summary>
    /// <param name="documentList">Output parameter.  Returns the document list</param>
    /// <returns>True if the method was successfully retrieved, false otherwise</returns>
    public virtual bool TryGetInbox(out IContextDocumentList documentList)
    {
      documentList = null;
      return false;
    }

    /// <summary>
    /// Tries to retrieve the method to get user's messages
    /// </summary>
    /// <param name="messageList">Output parameter.  Returns the message list</param>
    /// <returns>True if the method was successfully retrieved, false otherwise</returns>
    public virtual bool TryGetMessages(out IContextNoteList messageList)
    {
      messageList = null;
      return false;
    }

    /// <summary>
    /// Tries to retrieve the method to get the item's notes
    /// </summary>
    /// <param name="noteList">Output parameter.  Returns the note list</param>
    /// <returns>True if the method was successfully retrieved, false otherwise</returns>
    public virtual bool TryGetNotes(out IContextNoteList noteList)
    {
      noteList = null;
      return false;
    }
    #endregion
  }
}
