using System;
using BelnoRen;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Core.Constants;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.BusinessObjects;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class AccessContext
    {
        
        /// <summary>
        /// Access state starts unchecked; a constructor either settles it up front or leaves it for
        /// the first HasAccess read to resolve.
        /// </summary>
        bool _hasAccess;
        bool _checkedAccess;
        string _appContext = null;
        AppContextInfo _appContextInfo;
        RoleInfo _roleInfo;
        bool _error;
        /// <summary>
        /// Returns false with both outputs null when no context info is loaded, or when the item
        /// has no type or id or its folder is not associated.
        /// </summary>
        public bool TryGetAssociatedItems(IItemDataDetails details, out IDocInfoEnumerator lst, out NoteInfo note)
        {
            lst = null;
            note = null;

            if(_appContextInfo == null)
            {
                return false;
            }

            // Look up the document folder for this transaction type
            DocInfoRequestCriteria crit = new DocInfoRequestCriteria();
            // AsMetaData is null when either the type or the id is empty, so new or untyped items
            // never reach the document query.
            crit.MetaData = details.Id.AsMetaData();
            string itemFolder = string.Empty;
            if(crit.MetaData != null &&
                TryGetAssociationFolder(details.Id.ObjectType, out itemFolder) == true)
            {
                crit.ParentId = itemFolder;
                lst = DocInfoEnumerator.FromCriteria(crit, DocumentOrdering.ByName, SortDirection.Asc);
                // The note key joins the sticky-note object id and the item id with a colon, so it
                // is unique per transaction.
                note = NoteInfo.FetchByApplicationId(itemFolder, string.Format("{0}:{1}", ObjectTypes.QuickBooksTransactionStickyNoteId.Value, details.Id.AsId()));

                return true;
            }

            return false;
        }

        public RoleInfo RoleInfo
        {
            get { return _roleInfo; }
        }

        
        /// <summary>
        /// Fails when the type is None or no context info is loaded; otherwise the lookup uses the
        /// mapped folder type, not the raw type name.
        /// </summary>
        public bool TryGetAssociationFolder(ItemObjectType objectType, out string id)
        {
            id = null;

            if (objectType.None)
            {
                return false;
            }

            if (_appContextInfo == null)
            {
                return false;
            }
            return _appContextInfo.TryGetAssociation(objectType.FolderType, out id);
        }

        object _lock = new object();

        string _lookupId = string.Empty;
        
        string _appType = string.Empty;

        /// <summary>
        /// Used when the server info is already in hand, so access counts as granted and checked
        /// and no later fetch happens.
        /// </summary>
        public AccessContext(AppContextInfo info, RoleInfo roleInfo)
        {
            _hasAccess = true;
            _appContext = info.Id;
            _appContextInfo = info;
            _roleInfo = roleInfo;
            _checkedAccess = true;
            _lookupId = info.LookupId;
            _appType = info.Type;
        }

        /// <summary>
        /// Marks access as checked and denied; with error set, CheckAccess returns at once and
        /// never retries.
        /// </summary>
        public AccessContext(bool error)
        {
            // note that we have checked access here
            _checkedAccess = true;
            _hasAccess = false;
            _error = error;
        }

        /// <summary>
        /// Leaves access unchecked so that the first HasAccess read goes to the server; the lookup
        /// id and type stay empty here.
        /// </summary>
        public AccessContext(string appContext)
        {
            // we haven't checked access
            _checkedAccess = false;
            _appContext = appContext;
        }

        public bool HasContext
        {
            get { return !string.IsNullOrEmpty(_appContext); }
        }

        public AppContextInfo AppContextInfo
        {
            get { return _appContextInfo; }
        }

        public bool Error
        {
            get { return _error; }
        }

        /// <summary>
        /// Message received informing us that there appears to be a sign in problem, and the software has
        /// therefore lost it's connection to its data server.
        /// </summary>
        /// <param name="details">Information about the connection</param>
        /// <returns>Access context to use for the new connection state</returns>
        public AccessContext ChangeConnection(ConnectionDetails details)
        {
            // Only a connected, signed-in state yields a new context; any other state keeps this
            // one unchanged.
            if(details.NetworkStatus == Common.Interfaces.NetworkStatus.Connected)
            {
                if(details.SignInStatus == Common.Interfaces.SignInStatus.Okay)
                {
                    if(_error)
                    {
                        // An errored context stays errored across reconnects.
                        return new AccessContext(_error);
                    }

                    // A new unchecked context makes the next HasAccess read fetch the role and
                    // context info again.
                    AccessContext context = new AccessContext(_appContext);
                    context._lookupId = _lookupId;
                    context._appType = _appType;
                    return context;
                }
                else
                {
                    return this;
                }

            }

            return this;
        }

        /// <summary>
        /// true if we have access to this app context, false otherwise
        /// </summary>
        public bool HasAccess
        {
            get
            {
                CheckAccess();
                return _hasAccess;
            }

        }


        /// <summary>
        /// Check to see if we have access to this app. Note that we will connect to
        /// the server and attempt to reinitialize our connection
        /// </summary>
        void CheckAccess()
        {
            // The lock keeps concurrent HasAccess reads from fetching from the server at the same
            // time.
            lock (_lock)
            {
                if(_error)
                {
                    return;
                }

                if (_checkedAccess == true)
                {
                    return;
                }

                try
                {
                    _roleInfo = RoleInfo.Get(_appContext);


                    // If this throws, the role fetched above is kept, but access stays unchecked.
                    _appContextInfo = AppContext.FetchByLookupId(_appType, _lookupId).AppContextInfo;

                    _checkedAccess = true;
                    _hasAccess = true;
                }
                catch (AccessDenied)
                {
                    // We've connected to the database, but we don't have permission to get information on this entity
                    _checkedAccess = true;
                    // A denial is final for this instance; later reads never ask the server again.
                    _hasAccess = false;
                }
                catch
                {
                    // There was a problem connecting to the server
                }

            }
        }

    }
}
