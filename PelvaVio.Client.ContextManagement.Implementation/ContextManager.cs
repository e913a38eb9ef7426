/*
 * Keeps one host context per user context, created on first request by the host context manager
 * registered for the context's application type. It also tracks the last context reported active
 * through event-broker subscriptions. The open-host list is read and changed under a lock on the
 * list. The shared database lookup, handed to each host manager at registration, is guarded by a
 * separate lock. Dispose empties the list and disposes each host.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces;
using System.IO;

namespace PelvaVio.Client.ContextManagement.Implementation
{
    [ServiceImplementationAttribute(ServiceLocation.Local, ServiceConfiguration.Singleton, typeof(IContextManager), Priority = (PelvaVio.ServiceLoadPriority)48)]
    public class ContextManager : IContextManager, IDisposable {
        private readonly List<IHostContext> _opened;

        private object _lock;

        private ContextManager() {
            // Field initializers run before the constructor body, so _lookup already exists here;
            // the lookup methods lock on it, apart from the lock on _opened.
            _lock = _lookup;
            _opened = new List<IHostContext>();
            // Registering with the broker connects the methods marked with EventSubscription to
            // their events.
            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
        }

        private IUserContext _lastActiveContext;
        private Dictionary<string, IHostContextManager> _hostManagerFactory = new Dictionary<string, IHostContextManager>();

#region IContextManager Members

        public IHostContext this[IHaveUserContext ctx] {
            get {
                return this[ctx.Context];
            }
        }

        /// <summary>
        /// Returns the cached host whose Context equals ctx. Otherwise ctx is treated as a
        /// HostInfo, and a host is created by the manager registered for its ApplicationType; an
        /// unregistered type throws KeyNotFoundException. The new host is cached, and creation runs
        /// inside the lock, so two callers cannot add two hosts for one context.
        /// </summary>
        public IHostContext this[IUserContext ctx] {
            get {
                lock (_opened) {
                    foreach (var v in _opened) {
                        if (v.Context.Equals(ctx)) {
                            return v;
                        }
                    }

                    var hi = ctx as HostInfo;
                    var v2 = _hostManagerFactory[hi.ApplicationType].Create(hi);

                    _opened.Add(v2);
                    return v2;
                }
            }
        }

        /// <summary>
        /// The snapshot is taken when enumeration starts, not when the method is called. Only hosts
        /// with a non-null Current are yielded.
        /// </summary>
        public IEnumerable<IUserContext> GetOpenContexts() {
            IHostContext[] hosts;
            lock (_opened) {
                hosts = _opened.ToArray();
            }

            foreach (var h in hosts) {
                if (h.Current != null) {
                    yield return h.Context;
                }
            }
        }

        public bool IsOpen(IHaveUserContext ctx) {
            return IsOpen(ctx.Context);
        }

        public bool IsOpen(IUserContext ctx) {
            foreach (var v in _opened.ToArray()) {
                if (v.Context.Equals(ctx)) {
                    return true;
                }
            }

            return false;
        }

        public void CloseContext(IHaveUserContext ctx) {
            CloseContext(ctx.Context);
        }

        public void CloseContext(IUserContext ctx) {
            // Forgetting the active context first makes GetActiveContext return false afterwards.
            if (ctx!= null && ctx.Equals(_lastActiveContext)) {
                _lastActiveContext = null;
            }

            foreach (var v in _opened.ToArray()) {

                if (v.Context.Equals(ctx)) {
                    lock (_opened) {
                        _opened.Remove(v);
                    }
                    break;
                }
            }
        }

        [EventSubscription("event://PelvaVio/RequestSupportDetails")]
        public void OnRequestSupportInfo(object sender, RequestSupportDetailsEventArgs args) {

            try {
                var sp = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                sp = Path.Combine(sp, "Intuit\\Quickbooks");

                if (Directory.Exists(sp)) {
                    sp = Path.GetFullPath(sp);

                    // The trailing separator makes Substring(sp.Length) leave a relative path with
                    // no leading backslash. For a file at Sub\a.log under the folder, the attached
                    // name is the fixed prefix plus "Sub%a.log".
                    if (!sp.EndsWith("\\")) { sp += "\\"; }

                    List<String> paths = new List<string>();
                    paths.AddRange(Directory.GetFiles(sp, "*.log", SearchOption.AllDirectories));
                    paths.AddRange(Directory.GetFiles(sp, "*Log.txt", SearchOption.AllDirectories));

                    foreach (var n in paths) {
                        var name = "QuickBooks%" + n.Substring(sp.Length).Replace('\\', '%');
                        // Each attachment failure is swallowed so one file cannot stop the rest;
                        // errors in the folder scan fall to the outer catch.
                        try {
                            args.SupportDetails.AttachFile(name, n);
                        }
                        catch {
                        }
                    }
                }
            }
            catch {
            }
        }
#endregion

#region Singleton Code
        [EventSubscription("event://PelvaVio/QuickBooks/CurrentAppContextChange")]
        void OnCurrentAppContextChange(object sender, CurrentAppContextChange args) {
            // Republishes only when the context differs from the last one seen, so repeated
            // notifications for the same context raise no second "has changed" event.
            if (_lastActiveContext == null || !_lastActiveContext.Equals(args.Context)) {
                _lastActiveContext = args.Context;

                ServiceManager.Get<IEventBroker>().Publish<EventHandler<CurrentAppContextChange>>("event://PelvaVio/QuickBooks/CurrentAppContextHasChanged", this, args);
            }
        }

        [EventSubscription("event://PelvaVio/RequestCurrentContext")]
        void OnCurrentAppContextChange(object sender, RequestCurrentContextEventArgs args) {
            IUserContext d;

            // The request is left untouched when no open active context exists.
            if (GetActiveContext(out d)) {
                args.CurrentContext = d;
            }
        }

        public bool GetActiveContext(out IUserContext context) {
            context = _lastActiveContext;
            // context is set even when false is returned, for example when the last active context
            // has since been closed.
            return context != null && IsOpen(context);
        }

        public bool IsActiveContext(IUserContext context) {
            if (context == null) {
                return false;
            }

            var act = _lastActiveContext;

            // With no active context recorded, any non-null context counts as active.
            return act == null || act.Equals(context);
        }

        public void Dispose() {
            _lastActiveContext = null;

            IHostContext[] host;
            // Snapshot and clear under the lock, then dispose outside it, so host Dispose code
            // never runs while the list is held.
            lock (_opened) {
                host = _opened.ToArray();
                _opened.Clear();
            }

            foreach (var v in host) {
                v.Dispose();
            }
        }
#endregion

        public void RegisterHostContextManager(string applicationType, CreateHostContextMgrDelegate dlg) {
            // The delegate receives the shared lookup. Add throws ArgumentException for an
            // application type registered twice.
            _hostManagerFactory.Add(applicationType, dlg(_lookup));
        }

#region IDatabaseLookup Members
        private DatabaseLookup _lookup = new DatabaseLookup();

        public IApplicationContext[] GetDatabases(string applicationType) {
            lock (_lock) {
                return _lookup.GetDatabases(applicationType);
            }
        }

        public void UpdateDatabase(IApplicationContext db) {
            lock (_lock) {
                _lookup.Update(db);
            }
        }

        public List<IApplicationContextBackup> GetVerifiedDatabases(bool create) {
            lock (_lock) {
                var res = new List<IApplicationContextBackup>();
                // Verified databases from every registered host manager are concatenated in the
                // dictionary's enumeration order.
                foreach (var m in _hostManagerFactory.Values) {
                    res.AddRange(m.GetVerifiedDatabases(create));
                }

                return res;
            }
        }
#endregion
    }
}
