using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.SDK.Dialogs;
using PelvaVio.Client.SDK.Dialogs.Bases;
using PelvaVio.Client.SDK.Dialogs.Utilities;
using PelvaVio.Client.SDK.Implementation;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Client.SDK.UI.Panels;
using PelvaVio.Client.SDK.UI.States;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using Csla;

namespace PelvaVio.Client.SDK.UI.Implementation
{
    /// <summary>
    /// Application Context - companion object for <see cref="SDKWindow"/> windows.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ApplicationContext
        : ComInstanceBase, Interop.PelvaVio.Client.SDK.IApplicationContext, IContextDispatch, IRefreshContext, IDisposable, System.Windows.Forms.IWin32Window
    {
        private static readonly ILog Logger = LogManager.GetLogger();

	    #region Construction

        /// <summary>
        /// Each instance gets its own context id from a fresh GUID. Construction opens the state
        /// manager immediately, so a new context is usable without a separate open call.
        /// </summary>
        public ApplicationContext( string applicationType, string appId, string title )
	    {
            // The id is the 16 GUID bytes in Base64, so it is always a 24-character string ending
            // in "==". ContextMessage.SetNewItem reuses it as the temporary object id of a new
            // item.
            _applicationContextId = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            _disposed             = false;
            _applicationType = applicationType;
            _applicationId   = appId;
            _title           = title;
            _hostInfo        = new SDKHostInfo(IntPtr.Zero, applicationType);
            // The state manager hands back the initial state through the out parameter, so
            // _lastKnownState is set before Open runs and before any property reads it.
            _state = new States.StateManager(this, out _lastKnownState);

            _state.Open();
        }

        #endregion
        #region Dispose Support

        /// <summary>
        /// Release the object
        /// </summary>
        public void Dispose()
        {
            Close();
        }

	    /// <summary>
        /// Look for errors
        /// </summary>
        protected void Assert()
        {
            // Every public member that calls Assert fails once Close has run, and it also fails
            // when the state manager reports an invalid state through Verify.
            if ( _disposed )
            {
                throw new ObjectDisposedException("IApplicationContext");
            }
            _state.Verify();
        }

	    /// <summary>
        /// Close and destroy the object
        /// </summary>
        public void Close()
        {
            // Close is idempotent, and Dispose goes through it. The flag is set first, so a second
            // call or a re-entrant call during teardown does nothing.
            if ( ! _disposed )
            {
                _disposed = true;
                HWndDialogOwner = IntPtr.Zero;
                // This releases a COM state monitor and stops any further notifications before the
                // state manager closes.
                SetStateMonitor(null);
                _state.Close();
            }
        }

	    #endregion
	    #region HWnd

        /// <summary>
        /// Indicates the owner window for the context
        /// </summary>
        public IntPtr Handle
        {
            get {return _hostInfo.HWnd;}
        }

        /// <summary>
        /// Indicates the owner window for dialogs
        /// </summary>
        public IntPtr HWndDialogOwner
        {
            get { return _hostInfo.HWnd; }
            set { _hostInfo.SetOwner(value); }
        }

        /// <summary>
        /// Specifies the window owner based on a known title
        /// </summary>
        public void SetDialogOwnerByTitle( string title )
        {
            if ( ! string.IsNullOrEmpty(title) )
            {
                try
                {
                    // Failing to find the window is only logged, and the previous owner stays in
                    // place.
                    HWndDialogOwner = Win32.FindWindow(title);
                }
                catch( Exception ex ) 
                {
                    Logger.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Specifies the window owner based on the current process
        /// </summary>
        public void SetDialogOwnerByProcess()
        {
            try
            {
                // MainWindowHandle is zero when the process has no visible main window, and that
                // zero replaces the current owner.
                HWndDialogOwner = Process.GetCurrentProcess().MainWindowHandle;
            }
            catch( Exception ex ) 
            {
                Logger.Warn(ex);
            }
        }

	    #endregion
	    #region Object Model Interface

        /// <summary>
        /// Gets the client application title
        /// </summary>
        public string Title
        {
            get {return _title;}
        }

        /// <summary>
        /// Gets the host
        /// </summary>
        public HostInfo HostInfo
	    {
		    get {return _hostInfo;}
	    }

	    /// <summary>
	    /// Gets the BelnoRen object
	    /// </summary>
	    public AppContext AppContext
	    {
            get { return _appContext; }
            set { _appContext = value; }
	    }

        /// <summary>
        /// Gets the client application context id
        /// </summary>
        public string ApplicationContextId
        {
            get
            {
                Assert();
                return _applicationContextId;
            }
        }

        /// <summary>
        /// Gets the client application type
        /// </summary>
        public string ApplicationType
        {
            get
            {
                Assert();
                return _applicationType;
            }
        }

        /// <summary>
        /// Gets the client application id
        /// </summary>
        public string ApplicationId
        {
            get 
            {
                Assert();
                return _applicationId;
            }
        }

        /// <summary>
        /// Returns the client/server connection state
        /// </summary>
        public Interop.PelvaVio.Client.SDK.ClientConnectionState ConnectionState
        {
            get 
            {
                Assert();
                return _lastKnownState.ConnectionState;
            }
        }

        /// <summary>
        /// Returns the client/belnoren object association state
        /// </summary>
        public Interop.PelvaVio.Client.SDK.ContextAssociationState AssociationState
        {
            get 
            {
                Assert();
                return _lastKnownState.AssociationState;
            }
        }

        /// <summary>
        /// Returns a context message
        /// </summary>
        public Interop.PelvaVio.Client.SDK.IContextMessage CreateMessage()
        {
            Assert();
            Check.Assert<InvalidOperationException>(_state.IsOpen);

            return new ContextMessage(this);
        }


        /// <summary>
        /// Refresh the current item
        /// </summary>
        public void Refresh()
        {
            // This re-dispatches the last item. If no item has been set yet, it dispatches
            // SDKItemDetails.None.
            SetCurrentItem(_lastDetails ?? SDKItemDetails.None);
        }

        /// <summary>
        /// Refresh the current item
        /// </summary>
        internal States.BaseState RefreshCurrentItem()
        {
            return SetCurrentItem(_lastDetails ?? SDKItemDetails.None);
        }

        /// <summary>
        /// Sets the current object
        /// </summary>
        internal States.BaseState SetCurrentItem( SDKItemDetails details )
        {
            Assert();
            Check.Assert<InvalidOperationException>( _state.IsOpen );

            // A null argument is stored as None, so _lastDetails is never null after the first
            // call. CommitObject and AbandonObject compare against it.
            _lastDetails = details ?? SDKItemDetails.None;
            return _lastDetails.Dispatch(_state);
        }

        /// <summary>
        /// Clear the current item
        /// </summary>
        public void ClearCurrentItem()
        {
            SetCurrentItem(SDKItemDetails.None);
        }

        /// <summary>
        /// Set the visual representation as committed (stored)
        /// </summary>
        /// <param name="newDetails">the new/temporary object internal identifier</param>
        /// <param name="oldDetails">the persisted object internal identifier</param>
	    internal void CommitObject( SDKItemDetails oldDetails, SDKItemDetails newDetails )
        {
            Assert();
            Check.Assert<InvalidOperationException>( _state.IsOpen );

            // Only a temporary association that has a loaded AppContext is re-keyed. In any other
            // state the call does nothing.
            if ( AssociationState == Interop.PelvaVio.Client.SDK.ContextAssociationState.Associated && AppContext != null )
            {
                var details = oldDetails.GetDetails(AppContext, false);
                details.ChangeIdentity(newDetails.CreateMetaData(), newDetails.ObjectName, newDetails.ObjectDesc);

                // The current item switches to the persisted identity only if it is still the
                // temporary item being committed.
                if ( _lastDetails.Equals(oldDetails) )
                {
                    SetCurrentItem(newDetails);
                }
            }
        }

        /// <summary>
        /// Abandon an object that isn't yet saved
        /// </summary>
        /// <param name="oldDetails">the temporary object internal identifier</param>
        internal void AbandonObject( SDKItemDetails oldDetails )
        {
            Assert();
            Check.Assert<InvalidOperationException>( _state.IsOpen );

            // Temporary documents are deleted only while the association is temporary. The current
            // item is cleared only if it is the abandoned one.
            if ( AssociationState == Interop.PelvaVio.Client.SDK.ContextAssociationState.Associated && AppContext != null )
            {
                var details = oldDetails.GetDetails(AppContext, false);
                details.DeleteAll();

                if ( _lastDetails.Equals(oldDetails) )
                {
                    ClearCurrentItem();
                }
            }
        }

        #region ContextState Management

        /// <summary>
        /// Associates this context with a state monitor
        /// </summary>
        public void AddStateMonitor( Interop.PelvaVio.Client.SDK.IContextStateMonitor value )
        {
            SetStateMonitor(value);
        }

        /// <summary>
        /// Removes the state monitor associated with this context
        /// </summary>
        public void RemoveStateMonitor( Interop.PelvaVio.Client.SDK.IContextStateMonitor value )
        {
            SetStateMonitor(null);
        }

	    /// <summary>
	    /// Sets or clears the state monitor (helper method)
	    /// </summary>
	    /// <param name="value">new item (or null)</param>
	    private void SetStateMonitor( Interop.PelvaVio.Client.SDK.IContextStateMonitor value )
	    {
            // Only a COM monitor is released, and only when it is being cleared. Replacing one
            // monitor with another keeps the old reference without releasing it.
            if ( _stateMonitor != null  &&  value == null 
              && _stateMonitor.GetType().IsCOMObject )
            {
                try    {Marshal.ReleaseComObject(_stateMonitor);}
                catch( Exception ex ) {Logger.Warn(ex);}
            }

            _stateMonitor = value;
            // A new monitor immediately receives the current state, so it does not wait for the
            // next change.
            if ( _stateMonitor != null )
            {
                //	systems state #1:2.  Connect State-Change Handler
                _stateMonitor.StateChanged(ContextState);
            }
	    }

        /// <summary>
        /// Notifies the context and container of a state change
        /// </summary>
        public void SetContextState( Interop.PelvaVio.Client.SDK.IContextState newState )
        {
            // used by the event sinks to update the current state
            _lastKnownState = newState;

            // An open dialog is aborted before monitors are notified. ShowDialog then skips its
            // own state refresh, because the result is Abort rather than OK.
            if ( _stateMonitor != null )
            {
                try
                {
                    if (_dialog != null)
                    {
                        _dialog.DialogResult = System.Windows.Forms.DialogResult.Abort;
                        _dialog.Close();
                    }

                    //  systems state #1:4.  ProcessStateChange
                    _stateMonitor.StateChanged(new ContextState(newState));
                }
                catch (Exception ex)
                {
                    // Failures from the monitor or the dialog are logged and not rethrown, and
                    // _lastKnownState has already been updated.
                    Logger.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Gets the current state of the client
        /// </summary>
        public Interop.PelvaVio.Client.SDK.IContextState ContextState
        {
            get
            {
                Assert();
                return new ContextState(_lastKnownState);
            }
        }

	    #endregion

        #region Attachment Support

        /// <summary>
        /// Attach a single file
        /// </summary>
        public void AttachDocument( string filePath )
        {
            AttachDocumentsWithResult(new[]{filePath});
        }

        /// <summary>
        /// Attach collection of files.
        /// </summary>
        public void AttachDocuments( string[] filePath )
        {
            AttachDocumentsWithResult(filePath);
        }

        /// <summary>
        /// Attach a single file and return results
        /// </summary>
        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachDocumentWithResult( string filePath )
        {
            return AttachDocumentsWithResult(new[]{filePath});
        }

        /// <summary>
        /// Attach a collection of files.
        /// </summary>
        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachDocumentsWithResult( string[] filePath )
        {
            Assert();
            Interop.PelvaVio.Client.SDK.IContextDocumentList documents = ContextDocumentList.Empty;
            // All three conditions are needed. TryGetDocuments runs last and fills the documents
            // variable, which otherwise stays as the empty list.
            Check.Assert<InvalidOperationException>(
                    ContextState.CanAttach
                 && ContextState.CanViewDocuments
                 && ContextState.TryGetDocuments(out documents));

            var result = documents.AttachDocumentsWithResult(
                            documents.AutoDescription,
                            filePath,
                            new SilentProgressMonitor());

            // This re-publishes the current state so that monitors see the new attachments.
            SetContextState( ContextState );

            return result;
        }

        /// <summary>
        /// Attach a single online document
        /// </summary>
        public void AttachOnlineDocument( string uri )
        {
            AttachOnlineDocumentWithResult(uri);
        }

        /// <summary>
        /// Attach a single online document
        /// </summary>
        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachOnlineDocumentWithResult( string uri )
        {
            Assert();
            Interop.PelvaVio.Client.SDK.IContextDocumentList documents = ContextDocumentList.Empty;
            Check.Assert<InvalidOperationException>(
                    ContextState.CanAttach
                 && ContextState.CanViewDocuments
                 && ContextState.TryGetDocuments(out documents));

            var result = documents.AttachOnlineDocumentWithResult(
                            documents.AutoName,
                            documents.AutoDescription,
                            uri,
                            new SilentProgressMonitor());

            SetContextState( ContextState );

            return result;
        }

        #endregion

        #region Provisioning

        /// <summary>
        /// Provision the client application
        /// </summary>
        public void Provision()
        {
            Assert();
            try
            {
                _state.Provision();
            }
            catch ( Exception ex )
            {
                ExceptionHandling.Instance.OnError(ex);
            }
        }

        /// <summary>
        /// Provision the client application beside another, already provisioned, application
        /// </summary>
        public void ProvisionAsSibling( string otherApplicationType, string otherApplicationId )
        {
            // This only runs for an unassociated context that has no AppContext yet. The sibling
            // context is created to read the already provisioned application's parent.
            if ( _appContext == null && ContextState.AssociationState == Interop.PelvaVio.Client.SDK.ContextAssociationState.Unassociated )
            {
                var sibling = new ApplicationContext(otherApplicationType, otherApplicationId, Title);
                // The new AppContext is saved under the sibling's ParentId. Reopening the state
                // manager then picks up the new association.
                if ( sibling.ContextState.AssociationState == Interop.PelvaVio.Client.SDK.ContextAssociationState.Associated )
                {
                    var appContext = AppContext.New();
                    appContext.LookupId = ApplicationId;
                    appContext.Type     = ApplicationType;
                    appContext.Name     = Title;
                    appContext.ParentId = sibling.AppContext.ParentId;
                    appContext.ApplyEdit();
                    // Under CSLA, Save returns a new object, and that returned instance must
                    // replace the edited one.
                    AppContext = appContext.Save();
                    _state.Open();
                }
            }
        }

        #endregion

        #region Overridables / Dialogs

        private delegate bool Fetch<T>( out T value );

        /// <summary>
        /// Manages dialog lifetime, keeps track of the active dialog
        /// for other context requests during dialog operations and 
        /// handles problems that occur outside of the dialog.
        /// </summary>
        private void ShowDialog<T>( Fetch<T> fetch, Converter<T,DialogBox> create )
        {
            try
            {
                Assert();
                T value;
                if ( fetch(out value) )
                {
                    System.Windows.Forms.DialogResult result;
                    // _dialog is held while the dialog is modal so that SetContextState can abort
                    // it. It is cleared again in the finally block in case of an exception.
                    using ( _dialog = create(value) )
                    {
                        result = _dialog.ShowDialog(this);
                    }
                    _dialog = null;

                    //Update client state (unless aborted)
                    if ( result == System.Windows.Forms.DialogResult.OK )
                    {
                        SetContextState( ContextState );
                    }
                }
            }
            catch ( Exception ex )
            {
                Logger.Error(ex);
                throw;
            }
            finally
            {
                _dialog = null;
            }
        }

        /// <summary>
        /// Attach a document to the current item: scan it, browse for a file or take it from the
        /// inbox (toolbar's Attach button)
        /// </summary>
        public void Attach()
        {
            ShowDialog<Interop.PelvaVio.Client.SDK.IContextDocumentList>(
                (out Interop.PelvaVio.Client.SDK.IContextDocumentList documents) =>
                    ContextState.TryGetDocuments(out documents) && ContextState.CanAttach,
                documents =>
                {
                    Interop.PelvaVio.Client.SDK.IContextDocumentList inbox;
                    return new ScannerDlg(documents, ContextState.TryGetInbox(out inbox) ? inbox : null);
                });
        }

        /// <summary>
        /// Show the documents of the current item (toolbar's Documents button)
        /// </summary>
        public void ViewDocuments()
        {
            ShowDialog<Interop.PelvaVio.Client.SDK.IContextDocumentList>(
                ContextState.TryGetDocuments,
                documents => new DocumentListDlg(documents));
        }

        /// <summary>
        /// Show or edit the note of the current item (toolbar's Note button)
        /// </summary>
        public void ViewNote()
        {
            ShowDialog<Interop.PelvaVio.Client.SDK.IContextNoteList>(
                ContextState.TryGetNotes,
                notes => new NoteEditDlg(notes));
        }

        /// <summary>
        /// Show the inbox, to move one of its documents to the current item (toolbar's Inbox button)
        /// </summary>
        public void ViewInbox()
        {
            ShowDialog<Interop.PelvaVio.Client.SDK.IContextDocumentList>(
                ContextState.TryGetInbox,
                inbox => new MoveDocumentDlg(inbox, ContextState.GetDocuments()));
        }

        /// <summary>
        /// Show the user's notifications (toolbar's Messages button)
        /// </summary>
        public void ViewMessages()
        {
            ShowDialog<Interop.PelvaVio.Client.SDK.IContextNoteList>(
                ContextState.TryGetMessages,
                messages => new ClientNotifyDlg(messages));
        }

#endregion
        #endregion
        #region Internal Interface

#region Client API

        /// <remarks />
		Interop.PelvaVio.Client.SDK.IContextNewItem IContextDispatch.CreateNew( ContextMessage msg )
		{
            return new ContextNewItem( this , msg );
		}

        /// <remarks />
        void IContextDispatch.SetCurrentItem( SDKItemDetails details )
		{
			SetCurrentItem(details);
		}

        /// <remarks />
		void IContextDispatch.AbandonObject( SDKItemDetails details )
		{
		    AbandonObject(details);
		}

		/// <remarks />
        void IContextDispatch.CommitObject( SDKItemDetails oldDetails, SDKItemDetails newDetails )
		{
		    CommitObject(oldDetails, newDetails);
		}

		#endregion
        #endregion
        #region Member Data

        private readonly string _applicationContextId;
        private readonly string _applicationType;
        private readonly string _applicationId;
        private readonly string _title;

        private readonly SDKHostInfo       _hostInfo;
        private readonly States.StateManager _state;
        private          bool               _disposed;

        private SDKItemDetails _lastDetails;
        private Interop.PelvaVio.Client.SDK.IContextState _lastKnownState;

        private DialogBox _dialog;
        private AppContext _appContext;

        private Interop.PelvaVio.Client.SDK.IContextStateMonitor _stateMonitor;

        #endregion
    }
}
