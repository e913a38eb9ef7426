/*
 * Drives the toolbar as a state machine. It holds one current ToolbarState and replaces it with
 * whatever state each call returns. Input comes from two sides. Button clicks and file drops are
 * handled directly. Event-broker topics are moved onto the toolbar's thread through Dispatch or
 * BeginInvoke before the state is touched. Construction starts in StartState, wires the handlers
 * and registers with the broker; OnClosing swaps in EndState and detaches, and Dispose
 * unregisters. Data-details posts are coalesced, so a burst causes at most one extra pass, and
 * that pass uses the latest details.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.State.ToolbarStates;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Status;

namespace PelvaVio.Client.Toolbar.UI.State
{
    using FeatureTracking = PelvaVio.Client.Common.Interfaces.FeatureTracking;
    /// <summary>
    /// Implements ISignIn so network and sign-in changes reach the current state, and
    /// IHaveUserContext so context-change events can be matched to this toolbar.
    /// </summary>
    internal class ToolbarStateManager : ISignIn, IHaveUserContext, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Current state. A transition happens only when a handler assigns the state the call
        /// returns; a result that is not stored leaves the old state in place.
        /// </summary>
        private ToolbarState _state;
        private readonly IToolbarWindow _toolbar;
        private FileDropTarget _dropTarget;
        private object _lock = new object();

        /// <summary>
        /// Starts in StartState for the given database, then hooks the button clicks, form closing
        /// and file drops. Registering with the event broker comes last, so _state already exists
        /// when any EventSubscription-marked handler below first runs.
        /// </summary>
        internal ToolbarStateManager(IToolbarWindow toolbar, IApplicationContext database)
        {
            _toolbar = toolbar;

            _state = new StartState(toolbar, database);

            toolbar.AttachButton.Click += Attach;
            toolbar.DocumentButton.Click += ViewDocument;
            toolbar.StickyNoteButton.Click += ViewNote;
            toolbar.ClientMessagesButton.Click += ViewClientMessages;
            toolbar.FormClosing += OnClosing;
            toolbar.MarketplaceButton.Click += ViewMarketplace;

            _dropTarget = new FileDropTarget(toolbar.ToControl());
            _dropTarget.DragFiles = DragFiles;
            _dropTarget.FileDrop += AttachFiles;

            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        #region IHaveUserContext Members
        /// <summary>
        /// Exposes the toolbar's user context; OnCurrentContextChanged compares incoming contexts
        /// against it.
        /// </summary>
        IUserContext IHaveUserContext.Context
        {
            get { return _toolbar.Context; }
        }

        #endregion

        /// <summary>
        /// Chooses by whether the current database is associated. An associated database goes to
        /// the normal attach flow; otherwise it goes to Provision, which in SignedInNotProvisoned
        /// opens the add-company dialog.
        /// </summary>
        internal void Attach(object sender, EventArgs e)
        {
            if (_state.Database.Associated)
            {
                _state = _state.Attach();
            }
            else
            {
                _state = _state.Provision();
            }
        }
        internal void ViewMarketplace(object sender, EventArgs e)
        {
            _state = _state.ViewMarketplace();
        }

        /// <summary>
        /// Forwards to the current state without replacing it.
        /// </summary>
        protected virtual void ViewClientMessages(object sender, EventArgs e)
        {
            _state.ViewClientMessages();
        }

        internal void ViewNote(object sender, EventArgs e)
        {
            _state = _state.ViewNote();
        }

        internal void ViewDocument(object sender, EventArgs e)
        {
            _state = _state.ViewDocument();
        }

        private delegate void RunDelegate(MethodInvoker del);

        /// <summary>
        /// Runs while files are dragged over the toolbar. It rejects the drop by setting the effect
        /// to None when the current state cannot attach files, and otherwise leaves the effect as
        /// it was.
        /// </summary>
        private void DragFiles(object sender, DragEventArgs e)
        {
            if (!_state.CanAttachFiles)
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// An empty file list does nothing. The state change sits inside the callback given to
        /// FeatureTracking.CreateAttachByDragAndDropToolbar, so it happens only when that call runs
        /// the callback. NotImplementedException is dropped silently; any other failure is reported
        /// asynchronously instead of escaping the drop event.
        /// </summary>
        private void AttachFiles(object sender, FileDropEventArgs e)
        {
            FeatureTracking.Handler callback = default(FeatureTracking.Handler);

            try
            {
                if (e.FileNames.Length > 0)
                {
                    if (callback == null)
                        callback = new FeatureTracking.Handler(() => {_state = _state.AttachFiles(e.FileNames);});
                    FeatureTracking.CreateAttachByDragAndDropToolbar(callback);
                }
            }
            catch (NotImplementedException)
            {
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnErrorAsync(ex);
            }
        }

        /// <summary>
        /// Runs on the caller's thread, not through Dispatch, and keeps the current state.
        /// </summary>
        internal void ClientNotificationsChanged(object sender, ClientNotificationsChangedEventArgs args)
        {
            _state.ClientNotificationsChanged(args);
        }

        /// <summary>
        /// Broker handlers from here on pass their transition to Dispatch, so the state changes on
        /// the toolbar's thread rather than on the publisher's.
        /// </summary>
        [EventSubscription("event://PelvaVio/QuickBooks/DatabaseClosing")]
        internal void OnCloseDatabase(object sender, CloseDatabase args)
        {
            Dispatch(delegate { _state = _state.CloseDatabase(args); });
        }

        [EventSubscription("event://PelvaVio/QuickBooks/OpenDatabase")]
        internal void OnOpenDatabase(object sender, OpenDatabase args)
        {
            Dispatch(delegate { _state = _state.OpenDatabase(args); });
        }

        [EventSubscription("event://PelvaVio/EnteringReadOnly")]
        internal void OnEnteringReadOnly(object sender, EnteringReadOnly args)
        {
            Dispatch(delegate { _state = _state.EnterReadOnly(); });
        }

        [EventSubscription("event://PelvaVio/ExitingReadOnly")]
        internal void OnExitingReadOnly(object sender, EnteringReadOnly args)
        {
            Dispatch(delegate { _state = _state.ExitReadOnly(); });
        }

        /// <summary>
        /// Unlike the Attach button handler, this always calls Attach without checking whether the
        /// database is associated.
        /// </summary>
        [EventSubscription("event://PelvaVio/RequestAttach")]
        internal void OnRequestAttach(object sender, RequestAttachEventArgs args)
        {
            Dispatch(delegate { _state = _state.Attach(); });
        }

        /// <summary>
        /// Ignores updates whose originating context is not a HostInfo. An update from another host
        /// is still applied when both hosts' current databases exist and share an Id, for example
        /// two hosts with the same company open. Any lookup failure drops the update. Updates from
        /// this host always refresh.
        /// </summary>
        [EventSubscription("event://PelvaVio/DataQueueUpdated")]
        internal void OnPendingQueueUpdated(object sender, DataQueueUpdatedEventArgs args)
        {
            HostInfo originatingContext = args.OriginatingContext as HostInfo;

            if (originatingContext == null)
                return;

            // Don't process this queue update, as it's for a database this host does not use
            if (!originatingContext.Equals(_toolbar.Host))
            {
                // See if the database connected to the quickbooks instance is identical to the one in this state manager
                // If so, then still process it, so we can update the pending queue count for this database.
                try
                {
                    IApplicationContext myActiveDatabase = ServiceManager.Get<IContextManager>()[_toolbar.Host].Current;
                    IApplicationContext originatingDatabase = ServiceManager.Get<IContextManager>()[originatingContext].Current;

                    if (myActiveDatabase == null ||
                        originatingDatabase == null ||
                        myActiveDatabase.Id != originatingDatabase.Id)
                        return;
                }
                catch
                {
                    // If there was a problem while getting this data, then exit
                    return;
                }
            }

            Dispatch(delegate { _state = _state.Refresh(); });
        }

        [EventSubscription("event://PelvaVio/RequestViewDocuments")]
        internal void OnRequestViewDocuments(object sender, RequestViewDocumentsEventArgs args)
        {
            Dispatch(delegate { _state = _state.ViewDocument(); });
        }

        [EventSubscription("event://PelvaVio/RequestViewNotes")]
        internal void OnRequestViewNote(object sender, RequestViewNotesEventArgs args)
        {
            Dispatch(delegate { _state = _state.ViewNote(); });
        }

        [EventSubscription("event://PelvaVio/Scanner/FileReceived")]
        internal void OnScanReceived(object sender, ScanFileReceivedEventArgs args)
        {
            Dispatch(delegate { _state = _state.ReceiveScan(args); });
        }

        /// <summary>
        /// Latest details waiting to be posted, and how many passes are owed (0 to 2); used only by
        /// OnConsumePendingDetails.
        /// </summary>
        IItemDataDetails _pendingDetails;
        int _pendingDetailsCount;

        /// <summary>
        /// Coalesces re-entrant calls on the toolbar thread. The counter is capped at 2, and a call
        /// that finds the loop already running only stores its details and returns. Example: A
        /// arrives (count 1) and is posted; while A is posting, B then C arrive (count 2, details
        /// now C). After A the count drops to 1 and C is posted; then it drops to 0 and the loop
        /// ends, so B is never posted.
        /// </summary>
        void OnConsumePendingDetails(IItemDataDetails details)
        {
            _pendingDetails = details;
            _pendingDetailsCount = Math.Min(2, _pendingDetailsCount + 1);
            if (_pendingDetailsCount > 1)
                return;

            try
            {
                while (_pendingDetailsCount > 0 && _pendingDetails != null)
                {
                    // A failure in one pass is logged, and the count still decreases in finally,
                    // so an exception cannot keep the loop running.
                    try
                    {
                        using (Logger.Start("ConsumeDetails({0})", _pendingDetails.Id.AsId()))
                        {
                            _state = _state.PostDataDetails(_pendingDetails);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                    finally
                    {
                        _pendingDetailsCount = Math.Max(0, _pendingDetailsCount - 1);
                    }
                }
            }
            finally
            {
                // Reset to zero on any exit, so the next call starts a fresh loop instead of being
                // treated as re-entrant.
                _pendingDetailsCount = 0;
            }
        }

        [EventSubscription("event://PelvaVio/QuickBooks/PostDataDetails")]
        internal void OnPostDataDetails(object sender, PostDataDetails details)
        {
            // Null events or events without data are ignored. The work is queued with the
            // toolbar's BeginInvoke, not Dispatch, so it passes through the coalescing in
            // OnConsumePendingDetails. A failure to queue is only logged as a warning.
            if (details != null && details.Data != null)
            {
                try
                {
                    _toolbar.BeginInvoke(new Action<IItemDataDetails>(OnConsumePendingDetails), details.Data);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
        }

        [EventSubscription("event://PelvaVio/QuickBooks/PostAddData")]
        internal void OnPostAddData(object sender, PostAddData details)
        {
            Dispatch(delegate { _state = _state.AddData(details.Data); });
        }


        [EventSubscription("event://PelvaVio/QuickBooks/PostDeleteData")]
        internal void OnPostDeleteData(object sender, PostDeleteData details)
        {
        }

        [EventSubscription("event://PelvaVio/QuickBooks/CurrentAppContextHasChanged")]
        internal void OnCurrentContextChanged(object sender, CurrentAppContextChange args)
        {
            // Refreshes only when the changed context equals this toolbar's own user context; a
            // null context is ignored.
            if (args.Context==null || !args.Context.Equals(((IHaveUserContext)this).Context))
                return;

            Dispatch(delegate { _state = _state.Refresh(); });
        }

        #region ISignIn Members

        /// <summary>
        /// Inside the dispatched call, a toolbar without a MenuHost skips both the menu update and
        /// the state transition. Otherwise the menu is updated before the state picks its
        /// successor.
        /// </summary>
        public void SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
            Dispatch(delegate
                         {
                             if (_state.Toolbar.MenuHost == null)
                                 return;
                             _state.Toolbar.MenuHost.EnableMenu(status, signIn);
                             _state = _state.SetNetworkStatus(status, signIn);
                         });
        }

        /// <summary>
        /// EndState is installed first, which hides a still-live toolbar. Then the click and
        /// closing handlers are removed and this manager is unregistered from the broker.
        /// </summary>
        public void OnClosing(object sender, EventArgs args)
        {
            _state = new EndState(_state.Toolbar, _state.Database);
            _state.Toolbar.AttachButton.Click -= Attach;
            _state.Toolbar.DocumentButton.Click -= ViewDocument;
            _state.Toolbar.StickyNoteButton.Click -= ViewNote;
            _state.Toolbar.FormClosing -= OnClosing;

            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Removes the broker subscription, which OnClosing also does; it does not touch the button
        /// handlers or the drop target.
        /// </summary>
        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        #endregion

        /// <summary>
        /// Runs the handler on the toolbar's thread by passing it to the toolbar's RunOnMyThread
        /// through EventUtils.BeginInvoke in retry-timeout mode. The target toolbar is read from
        /// the current state at the moment Dispatch is called. Dispatch failures are reported
        /// asynchronously and not rethrown to the publisher.
        /// </summary>
        void Dispatch(MethodInvoker handler)
        {
            try
            {
                EventUtils.BeginInvoke("ToolbarStateManager.Dispatch", EventUtils.ControlInvokeType.RetryTimeout, new RunDelegate(_state.Toolbar.RunOnMyThread), handler);
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnErrorAsync(ex);
            }

        }
    }
}
