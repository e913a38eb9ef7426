/*
 * Tracks which QuickBooks company database is open for one host and what access the signed-in user
 * has to it. Callers open through EnsureIsOpen or OpenDatabase, which close any different current
 * database; GetDatabaseOnOpen then reads the company's association, fetches the linked AppContext
 * and role info, and sets both _current and Access. CloseDatabase and UnprovisionDatabase undo
 * that work, and ProvisionDatabase creates and binds a new company. Every write to _current
 * happens under _lock, and every read or write of _access happens under _accessLock.
 * Connection-change events from the broker update Access, and Dispose unregisters from the broker
 * and releases the UI provider handle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
    public class QBHostContext : 
        IHostContext, IHaveUserContext, IDisposable
    {
        private readonly HostInfo _currentHost;
        private IApplicationContext _current;
		private readonly IDisposable _uiFactory;

		private IDatabaseLookup _lookup;
        /// <summary>
        /// Holds the lookup instance itself, so any code that locks on that same lookup object is
        /// serialized with this context.
        /// </summary>
        private object _lock;
        private object _accessLock = new object();
        
		private AccessContext _access = new AccessContext(false);
        internal QBHostContext(HostInfo host, IDatabaseLookup lookup)
        {
            // Only host is checked, but lookup is also required: it becomes the lock monitor, and
            // lock on a null reference throws ArgumentNullException.
            ParameterChecker.NotNull(host);
            _lookup = lookup;
            _lock = lookup;
            _currentHost = host;
			// Keeps the disposable returned by the UI provider for this host until Dispose
			// releases it.
			_uiFactory = ServiceManager.Get<IContextUIProvider>().OnOpenContext(host);
			// Registration lets the broker call the [EventSubscription] methods such as
			// OnConnectionChanged, and Dispose must undo it.
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
		}
        public AccessContext Access
        {
            get
            {
                lock (_accessLock)
                    return _access;
            }
            private set
            {
                lock (_accessLock)
                    _access = value;
            }
        }
        public IApplicationContext Current
        {
            get { return _current; }
        }
        public HostInfo CurrentHost
        {
            get
            {
                return _currentHost;
            }
        }
        /// <summary>
        /// Returns true only when a context is open and Access carries no error. For example, with
        /// company A open and details for B, A is closed and B is opened. If the open throws, the
        /// exception is only logged, and the result is false when no context was set.
        /// </summary>
        public bool EnsureIsOpen(IApplicationContextDetails details)
        {
            if (Current!=null && !Current.Equals(details))
            {
                CloseDatabase();
            }

			if (Current == null)
			{
				try
				{
				    
                    OpenDatabase(details,false);
				}
				catch (Exception ex)
				{
                    Logger.Error(ex);
				}
			}
			
            return Current != null && !Access.Error;
            
        }

		[EventSubscription("event://PelvaVio/ConnectionChanged")]
        public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
        {
            // The read and the replacement both happen under _accessLock, so a concurrent Access
            // setter cannot be lost between them.
            lock (_accessLock)
                _access = _access.ChangeConnection(args.Data);
        }
        public void UnprovisionDatabase(QuickBooksDatabase database)
        {
            // Removes the company from the shared lookup but leaves _current and Access untouched.
            lock (_lock)
                _lookup.Remove(database);
        }
        public IApplicationContext ProvisionDatabase(ProvisonCompanyContext context)
        {
            IApplicationContext ctx = null;
            
                     
            // ctx is assigned only inside the delegate, so the returned value is null unless the
            // delegate has run before this method returns.
            Common.Interfaces.FeatureTracking.CreateAddCompany(delegate
            {
                lock (_lock)
                {
                    ctx = context.Provision();
                    //So that we can connect up the created/found as and go with it.
                    ctx.WriteAssociation();
                    _lookup.Update(ctx);
                    // The provisioned context becomes current without NotifyOpen, and
                    // RefreshUserRights then rebuilds Access for it.
                    _current = ctx;
                    RefreshUserRights();
                }                
            });
			return ctx;
		}
		/// <summary>
		/// Rebuilds Access from the current context's association. An empty association gives
		/// AccessContext(errors), and an unknown AppContext gives AccessContext(false). A failed
		/// fetch or role lookup gives AccessContext(readAssociation), and success gives info plus
		/// roles.
		/// </summary>
		public void RefreshUserRights()
		{
            var errors = false;

			string association = null;
            string readAssociation = string.Empty;
            
            
			AppContext context = null;

			try
			{
			    // A null _current throws here and is caught, so it ends as AccessContext(true)
			    // through the empty-association branch.
			    readAssociation = _current.ReadAssociation(out association);
                
			}
            catch (Exception lEx)
            {
                Logger.Error(lEx);
                errors = true;
            }
            if (string.IsNullOrEmpty(readAssociation))
		    {
		        Access = new AccessContext(errors);
		        return;
		    }
		    try
			{
				context = AppContext.FetchByLookupId("QuickBooks", readAssociation);


			}
			catch(BelnoRen.ObjectNotFound )
			{
				Access = new AccessContext(false);
				return;
			}
			catch(Exception ex)
			{
				Logger.Error(ex);
                Access = new AccessContext(readAssociation);
				return;
			}
		    try
		    {
		        RoleInfo rInfo = RoleInfo.Get(context.Id);
		        Access = new AccessContext(context.AppContextInfo, rInfo);
		    }
            catch (Exception rEx)
            {
                Logger.Error(rEx);
                Access = new AccessContext(readAssociation);
                return;
            }
		    return;
		}
        /// <summary>
        /// Builds the context for details and sets Access. It assumes the caller has already closed
        /// the previous database.
        /// </summary>
        private IApplicationContext GetDatabaseOnOpen(IApplicationContextDetails details,bool newDB)
		{
			var association = string.Empty;
            string description = string.Empty;
			bool error=false;
            try
            {
                
                association = details.ReadAssociation(out description);
			}
			catch (Exception ex)
			{
                
                // When QuickBooks reports a modal dialog, the open is handed to the inform
                // dispatcher as an OpenEvent. It is then abandoned with
                // OperationCanceledException, which is thrown outside the lock and escapes to the
                // caller.
                if (ex is System.Runtime.InteropServices.COMException && ex.Message.Contains("modal dialog"))
                {
                    Logger.Error(ex);
                    ServiceManager.Get<IInformDispatcher>()
                        .InformApplicationEvent(details.HostInfo, new OpenEvent(details, newDB));
                    throw new OperationCanceledException();
                }
                else
                {
                    // Any other read failure is reported and falls through with an empty
                    // association, so the company is treated as unassociated with error set to
                    // true.
                    error = true;
                    var message = Resources.CouldNotInteractWithQuickbooks(ex.Message);
                    ExceptionHandling.Instance.OnError(message, ex);
                }
                
			}
            lock (_lock)
            {
                Logger.DebugFormat("Entering GetDatabaseOpen Association = {0}", association);
                // A leftover context is dropped here without NotifyClose.
                if (_current!=null)
                {
                    Logger.Warn("Current database is not null, did we miss a close");
                    _current = null;
                }
                if (string.IsNullOrEmpty(association))
                {
                    _current = details.CreateNew(description);
                    Access = new AccessContext(error);
                    Logger.DebugFormat("Not associated: Error={0}",error);
                    return _current;
                }

                // So we have an association, lets try and do this business, I want an unassociated database, I've associated it and have access
                //somehow lost it from the database.
                try
                {
                    var result = AppContext.FetchByLookupId("QuickBooks", association);
                    // Reuses an existing lookup entry for the same AppContext id, and otherwise
                    // builds a new context from the fetched record.
                    var ctx = _lookup.Get(result.Id);
                    if (ctx == null)
                    {
                        ctx = details.CreateFrom(result, description);
                    }
                    else
                        ctx = ctx.CreateFrom(details, description);
                    _lookup.Update(ctx);
                    _current = ctx;
                    try
                    {
                        var rInfo = RoleInfo.Get(result.Id);

                        // A missing role record is turned into AccessDenied and handled by the
                        // catch below.
                        Access = new AccessContext(result.AppContextInfo, rInfo);
                    }
                    catch (BelnoRen.ObjectNotFound)
                    {
                        // Indicative of error.
                        throw new BelnoRen.AccessDenied();
                    }
                    catch (Exception rEx)
                    {
                        Logger.Error(rEx);
                        throw;
                    }
                    Logger.Debug("Associated with access");
                    return _current;
                }
                catch (BelnoRen.ObjectNotFound)
                {
                    // The association points at an AppContext that no longer exists, so the stale
                    // lookup entry is removed and the company is treated as new so that it can be
                    // bound again.
                    _current = details.CreateNew(description);
                    _lookup.Remove(association);
                    Access = new AccessContext(false);
                    Logger.Debug("Association not found, let's have the oppurtunity to rebind");
                    return _current;
                }
                catch (OperationCanceledException)
                {
                    // Cancelled, denied and unexpected failures all produce a failed context that
                    // still carries the association string.
                    _current = details.CreateFailed(description, association);
                    Access = new AccessContext(association);
                    Logger.Debug("Sign in cancelled");
                    return _current;
                }
                catch (BelnoRen.AccessDenied)
                {
                    _current = details.CreateFailed(description, association);
                    Access = new AccessContext(association);
                    Logger.Debug("Association found, we have no access");
                    return _current;
                }
                catch(Exception ex)
                {
                    _current = details.CreateFailed(description, association);
                    Access = new AccessContext(association);
                    ExceptionHandling.Instance.OnError(ex);
                    return _current;
                }
            }
			
		}
        /// <summary>
        /// Does nothing if details already match the open context. Monitor locks are reentrant, so
        /// the nested lock(_lock) in CloseDatabase and GetDatabaseOnOpen does not deadlock.
        /// </summary>
        public void OpenDatabase(IApplicationContextDetails details, bool isNew)
        {
            lock (_lock)
            {

                if (_current == null || !_current.Equals(details))
                {
                    CloseDatabase();
                    var result = GetDatabaseOnOpen(details, isNew);
                    // NotifyOpen runs only after _current and Access have both been set.
                    result.NotifyOpen(CurrentHost);
                }
            }
        }
        public void CloseDatabase()
        {
            lock (_lock)
            {
                if (_current != null)
                {
                    // Listeners are told about the close while the context is still current.
                    Current.NotifyClose(CurrentHost);
                }
                // Access is reset even when no database was open.
                Access = new AccessContext(true);
				_current = null;
            }
        }


        /// <summary>
        /// Unregistering first stops event callbacks before the UI handle is released.
        /// </summary>
        public void Dispose()
        {
            ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
            _uiFactory.Dispose();
        }
        IUserContext IHaveUserContext.Context
        {
            // The host information is the user context this class exposes.
            get { return CurrentHost; }
        }
        private static ILog Logger = LogManager.GetLogger();
    }
}
