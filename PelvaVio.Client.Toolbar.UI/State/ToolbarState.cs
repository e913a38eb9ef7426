/*
 * Abstract base of the toolbar state machine. Each UI or data event is a virtual method that
 * returns the state to use next: either this, or a newly built state. The base holds the toolbar
 * window, the application context and the current item details. ForwardDetails hands those details
 * to a new state through its SetDetails, so the next state starts on the same item and may forward
 * again. Shared helpers set button visibility, enabling and images, start the attach, document and
 * note tasks, and queue file uploads. Most defaults do nothing and return this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.Context;
using PelvaVio.Client.Toolbar.UI.State.ToolbarStates;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Client.ContextManagement.Implementation;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Toolbar.UI.State
{
    internal abstract class ToolbarState
    {
        private readonly IToolbarWindow _toolbar;
        private IApplicationContext _database;
        /// <summary>
        /// The current item; it stays null until SetDetails or HandleDetails stores one.
        /// </summary>
        private IItemDataDetails _details;
        protected static ILog Logger = LogManager.GetLogger();

        internal virtual void ClientNotificationsChanged(ClientNotificationsChangedEventArgs args)
        {
        }

        internal virtual void ViewClientMessages()
        {
        }

        protected ToolbarState(IToolbarWindow toolbar, IApplicationContext database)
        {
            _toolbar = toolbar;
            _database = database;
            // Every new state starts with the messages button hidden; signed-in states show it
            // again when messages are unread.
            toolbar.ClientMessagesButton.Visible = false;
            Logger.DebugFormat ("Entering Toolbar State: {0}, Database = {1}, Has Toolbar = {2}",
                GetType ().Name, database == null ? "NULL" : database.Name, toolbar != null);
        }

        protected IHostContext ContextManager 
        {
            get
            {
                // Looks up the host context that the context manager keeps for this toolbar
                // window.
                return ServiceManager.Get<IContextManager> ()[_toolbar];
            }
        }

        internal virtual ToolbarState CloseDatabase(CloseDatabase args)
        {
            // By default, closing the database always ends in EndState, whatever the current
            // state.
            return new ToolbarStates.EndState (_toolbar, _database);
        }

        internal virtual ToolbarState OpenDatabase(OpenDatabase args)
        {
            return this;
        }

        protected void UpdateDetails()
        {
            if (_details != null)
            {
                // Replaces the stored details with their refreshed copy; without details there is
                // nothing to refresh.
                _details = _details.GetUpdated();
            }
        }

        protected ToolbarState MakeSignInTransition(bool isUserSignOn)
        {
            ServiceManager.Instance.Get<IContextManager>();

            // switch to get properly updated access

            if (isUserSignOn)
                ContextManager.RefreshUserRights();

            AccessContext access = ContextManager.Access;

            try
            {
                // With a context: access leads to SignedInState, no access to
                // SignedInNoAccessState. Without a context: no error leads to
                // SignedInNotProvisoned, an error to SignedInNoAccessState.
                if (access.HasContext)
                {
                    if (access.HasAccess)
                    {
                        // Details are refreshed only on the path with access, before they are
                        // forwarded to SignedInState.
                        UpdateDetails();
                        return ForwardDetails(new SignedInState(Toolbar, Database));
                    }
                    return ForwardDetails(new SignedInNoAccessState(Toolbar, Database));
                }

                if (!access.Error)
                {
                    return ForwardDetails(new SignedInNotProvisoned(Toolbar, Database));
                }

                return ForwardDetails(new SignedInNoAccessState(Toolbar, Database));
            }
            finally
            {
                // Things have likely changed the current document (only item right now)
                //  so forward the current document to our child state
                Toolbar.PostDetails();
            }
        }

        protected ToolbarState SpawnViewNote()
        {
            IItemDataDetails details = Details;

            NoteInfo note = details.Note;

            // The title comes from the item's object type, and the window title from the item
            // itself.
            NoteEditTask context = new NoteEditTask(Toolbar,
                Resources.NoteTitle(details.Id.ObjectType.ToString()),
                _details.WindowTitle,
                details);

            context.Spawn();

            return this;
        }

        protected ToolbarState SpawnAttach()
        {
            return SpawnAttach(null, false);
        }

        /// <summary>
        /// With no file the upload starts empty; a scanned file is added as the first attachment.
        /// Autoname sets UseOnlyAutoName.
        /// </summary>
        protected ToolbarState SpawnAttach(IManagedTempFile file, bool autoname)
        {
            DocUpload upload = Details.CreateDocUpload ();
            if (file != null)
                upload.DocAttachments.Add (DocAttachment.New (file));
            upload.UseOnlyAutoName = autoname;
            // The upload name starts from the item's scan title text.
            upload.Name = Details.ScanTitle.Text;

            DocUploadContextImpl context = new DocUploadContextImpl (Toolbar, Details.Queue, upload, 
                Resources.AttachDocumentToType (Details.Id.ObjectType.ToString()), Details.WindowTitle, Details.ScanTitle);

            // no sticky note, disallow moving to it
            context.InboxDataDetails.AllowInbox = InboxState.Redirect;
            context.Spawn();

            return this;
        }

        protected ToolbarState SpawnViewDocument()
        {
            QBDocManagementTaskContext context = new QBDocManagementTaskContext (Toolbar, Details);
            context.Spawn ();
            return this;
        }

        internal virtual ToolbarState AddData(IItemDataDetails details)
        {
            // Only New items are committed; Existing or None items are ignored.
            if (details.State != DataState.New)
                return this;

            FixUpOnCommit fixUp = new FixUpOnCommit (details);
            // Commits the queue named by the item's object type and passes FixUp as the callback
            // that receives the committed documents and note.
            ServiceManager.Instance.Get<IQueueManager>().CommitQueue(details.Id.ObjectType.QueueName, fixUp.FixUp);

            return this;
        }

        internal virtual ToolbarState DeleteData(IQBDataInfo details)
        {
            // could have already gotten a new document details, so don't just reset, unless it is ours
            if (Details == null)
                return this;

            // Reposts details only when the deleted item is the current one; a different item that
            // arrived first is left alone.
            if (Details.Id.Equals(details.Id))
                Toolbar.PostDetails();

            return this;
        }

        /// <summary>
        /// Captures the item so the commit callback can re-parent its documents and note under the
        /// item's folder.
        /// </summary>
        private class FixUpOnCommit
        {
            private IItemDataDetails _details;

            public FixUpOnCommit(IItemDataDetails details)
            {
                _details = details;
            }

            public void FixUp(List<IDocument> documents, NoteInfo note)
            {
                foreach (var document in documents)
                {
                    document.ParentId = _details.Folder;
                    // Each document's properties are also added to the item's Id.
                    _details.Id.Add(document.Properties);
                }
                if (note != null)
                {
                    note.ParentId = _details.Folder;
                    // The note's ApplicationId takes the form "<sticky-note type id>:<item id>".
                    note.ApplicationId = string.Format ("{0}:{1}", PelvaVio.Core.Constants.ObjectTypes.QuickBooksTransactionStickyNoteId.Value, 
                        _details.Id.AsId());
                }
            }
        }

        /// <summary>
        /// Handles the Connected link state
        /// </summary>
        protected void SetNoConnectionStatus()
        {
            // Hides both the connection label and the sign-in button.
            Toolbar.ConnectionLabel.Visible = false;
            Toolbar.SignInButton.Visible = false;
        }

        protected void EnabledConnectionLink(bool enabled)
        {
            // The connection label and the sign-in button are never visible together.
            Toolbar.ConnectionLabel.Visible = !enabled;
            Toolbar.SignInButton.Visible = enabled;

            if (enabled)
            {
                Toolbar.SignInButtonToolTip = Resources.SignIn;
            }
        }

        internal void DispatchDocView()
        {
            // Dispatches only when details exist and their context is active, and then sends both
            // the document and the note task.
            if (_details != null && ServiceManager.Get<IContextManager>().IsActiveContext (_details.Context))
            {
                ServiceManager.Instance.Get<IUITaskFactory> ().DispatchToTask (new QBDocManagementTaskContext (Toolbar, _details));

                ServiceManager.Instance.Get<IUITaskFactory> ().DispatchToTask (new NoteEditTask (Toolbar, 
                    Resources.NoteTitle(_details.Id.ObjectType.ToString()),
                    _details.WindowTitle,
                    _details));
            }
            else
            {
                Logger.DebugFormat ("No details to dispatch!");   
            }
        }

        protected void SetAttachDocuments(bool enabled)
        {
            Toolbar.AttachButton.Enabled = enabled;
            Toolbar.DocumentButton.Enabled = enabled;
            Toolbar.StickyNoteButton.Enabled = enabled;

            Toolbar.MenuHost.Enable(Resources.AttachDocumentVerb, enabled);
            Toolbar.MenuHost.Enable(Resources.ViewDocumentVerb, enabled);
            Toolbar.MenuHost.Enable(Resources.ViewNoteVerb, enabled);

            // When disabling, the count label and icons also reset to the empty folder and the
            // plain note.
            if (!enabled)
            {
                Toolbar.DocCountLabel = Resources.ZeroDocuments;
                Toolbar.DocumentButton.SetImages (ClientArtwork.folder_empty_48,
                    ClientArtwork.folder_empty_48_down,
                    ClientArtwork.folder_empty_48_hot,
                    ClientArtwork.folder_empty_48_dis);

                Toolbar.StickyNoteLabel = Resources.StickyNoteEmpty;
                Toolbar.StickyNoteButton.SetImages (ClientArtwork.note_normal_48,
                    ClientArtwork.note_normal_48_down,
                    ClientArtwork.note_normal_48_hot,
                    ClientArtwork.note_normal_48_dis);
            }
        }

        protected void DisableToolbar(DisabledBar disable)
        {
            EnableToolbar (false);

            // Disabling also sets the background to the given DisabledBar value.
            Toolbar.EnabledBackground = disable;
        }


        protected void EnableToolbar()
        {
            EnableToolbar (true);

            Toolbar.EnabledBackground = DisabledBar.Enabled;
        }

        protected void EnableToolbar(bool enabled)
        {
            Toolbar.AttachButton.Visible = enabled;
            Toolbar.DocumentButton.Visible = enabled;
            Toolbar.StickyNoteButton.Visible = enabled;

            // The buttons are always disabled here, whatever the enabled flag; the flag only
            // controls visibility.
            Toolbar.AttachButton.Enabled = false;
            Toolbar.DocumentButton.Enabled = false;
            Toolbar.StickyNoteButton.Enabled = false;

            Toolbar.AttachLabel = Resources.AttachLabel;
            Toolbar.AttachButton.SetImages (ClientArtwork.attach_48,
                ClientArtwork.attach_48_down,
                ClientArtwork.attach_48_hot,
                ClientArtwork.attach_48_dis);

            // Without a menu host the verbs are not touched and the window is not invalidated.
            if (Toolbar.MenuHost == null)
                return;

            Toolbar.MenuHost.Enable(Resources.ViewDocumentVerb, false);
            Toolbar.MenuHost.Enable(Resources.AttachDocumentVerb, false);
            Toolbar.MenuHost.Enable(Resources.ViewNoteVerb, false);

            Toolbar.Invalidate();
        }

        protected IItemDataDetails Details
        {
            get { return _details; }
            set { _details = value; }
        }

        internal IToolbarWindow Toolbar
        {
            get { return _toolbar; }
        }

        internal IApplicationContext Database
        {
            get
            {
                return _database;
            }

            set
            {
                _database = value;
            }
        }

        public ToolbarState HandleDetails(IItemDataDetails details)
        {
            // Unlike SetDetails, this picks the state by its type and returns this when the type
            // already fits. Order: None, then unreadable, then creatable New, then other New, then
            // Existing.
            Details = details;

            if (details.State == DataState.None)
            {
                if (this is ToolbarStates.NoneItemState)
                    return this;

                return ForwardDetails(new ToolbarStates.NoneItemState(Toolbar, Database));
            }

            if (!details.Read)
            {
                if (this is ToolbarStates.NoneItemState)
                    return this;

                return ForwardDetails(new ToolbarStates.NoneItemState(Toolbar, Database));
            }

            if (details.State == DataState.New && details.Create)
            {
                if (this is ToolbarStates.NewItemState)
                    return this;

                return ForwardDetails(new ToolbarStates.NewItemState(Toolbar, Database));
            }

            if (details.State == DataState.New)
            {
                if (this is ToolbarStates.NoneItemState)
                    return this;

                return ForwardDetails(new ToolbarStates.NoneItemState(Toolbar, Database));
            }

            if (details.State == DataState.Existing)
            {
                if (this is ToolbarStates.ExistingItemState)
                    return this;

                return ForwardDetails(new ToolbarStates.ExistingItemState(Toolbar, Database));
            }

            // Any other DataState keeps the current state.
            return this;
        }

        #region UI Interface

        public virtual ToolbarState PostDataDetails(IItemDataDetails details)
        {
            // By default, posting is the same as SetDetails; ActiveItemState adds duplicate
            // suppression and suspended painting.
            return SetDetails(details);
        }

        /// <summary>
        /// Reset only, don't forward
        /// </summary>
        public virtual ToolbarState SetDetails(IItemDataDetails details)
        {
            Details = details;
            return this;
        }

        public virtual IItemDataDetails GetDetails()
        {
            return Details;
        }

        public virtual ToolbarState ViewDocument()
        {
            return this;
        }

        public virtual ToolbarState ReceiveScan(ScanFileReceivedEventArgs args)
        {
            // By default scans are rejected; states that accept them set Canceled back to false.
            args.Canceled = true;
            return this;
        }

        public virtual bool CanAttachFiles
        {
            get
            {
                // True only when details exist and grant create rights.
                return Details != null && Details.Create;
            }
        }

        public virtual ToolbarState AttachFiles (IEnumerable<string> fileNames)
        {
            // If there is no details, this is inert
            // Details is set when the current item changes
            if (Details is IItemDataDetails && Details.Create) 
            {
                // Copies the names first, so fileNames is enumerated once before any upload is
                // queued.
                foreach (string fileName in new List<string>(fileNames))
                {
                    // Create a doc upload for each file name
                    IItemDataDetails details = Details;
                    DocUpload upload = details.CreateDocUpload ();

                    // Only the file part of the path is used, so "C:\scans\a.pdf" becomes "a.pdf".
                    upload.Name = Path.GetFileName(fileName);
                    upload.DocAttachments.Add (DocAttachment.New (fileName));

                    // Queue it up and off we go!
                    ServiceManager.Instance.Get<IQueueManager>().Upload (new NullStatus(),
                        details.Queue, upload);
                }
            }

            return this;
        }

        public virtual ToolbarState Attach()
        {
            return this;
        }

        public virtual ToolbarState ViewMarketplace()
        {
            try
            {
                Marketplace marketplace = Toolbar.Marketplace;
                if (marketplace != null)
                {
                    // A bad Url throws here; the catch reports it asynchronously, and the state is
                    // returned either way.
                    Uri uri = new Uri(marketplace.Url);
                    ServiceManager.Get<PelvaVio.Core.Utils.IClientBrowser>().Launch(uri);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnErrorAsync(ex);
            }
            return this;
        }

        public virtual ToolbarState Refresh()
        {
            return this;
        }

        public virtual ToolbarState Provision()
        {
            // Provision is valid only in states that override it; everywhere else it throws.
            throw new BelnoRen.Client.BadStateTransitionException();
        }

        public virtual ToolbarState ViewNote()
        {
            return this;
        }

        public virtual ToolbarState EnterReadOnly()
        {
            return this;
        }

        public virtual ToolbarState ExitReadOnly()
        {
            return this;
        }

        public virtual ToolbarState SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
            // Offline wins over sign-in status: an offline, signed-out toolbar goes to
            // NetworkUnavailableState.
            if (status == NetworkStatus.Offline)
            {
                return ForwardDetails(new ToolbarStates.NetworkUnavailableState(Toolbar, Database));
            }
            if (signIn == SignInStatus.Anonymous || signIn == SignInStatus.NotSignedIn)
            {
                return ForwardDetails(new ToolbarStates.SignedOffState(Toolbar, Database));
            }
            return this;
        }

        protected ToolbarState ForwardDetails(ToolbarState state)
        {
            // A null target state fails the assertion.
            BelnoRen.Client.BadStateTransitionException.Assert(state != null);

            // The target's SetDetails may forward again, so the returned state can differ from the
            // one passed in.
            if (Details != null)
                return state.SetDetails(Details);
            else
                return state;
        }




        #endregion
    }
}
