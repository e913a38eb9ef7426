using System;
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core;
using Xunit;

namespace PelvaVio.Client.Tests
{
    /// <summary>
    /// 025's context manager: it keeps the host application's active context (a QuickBooks company
    /// for instance), republishes a real change of it, and answers who is active while that
    /// context is open. Loaded with the core event broker from the test profile
    /// Load.Profile.ClientLocal.Test; the host is a plain HostInfo with its host context manager
    /// registered the way 044 registers QuickBooks.
    /// </summary>
    [Collection("Services")]
    public class ContextTests : IDisposable
    {
        #region the host application

        private class Host : HostInfo
        {
            public Host(string product) : base("QuickBooks", product, 20, 0, "US") { }
            public override IntPtr HWnd { get { return IntPtr.Zero; } }
        }

        private class HostContext : IHostContext
        {
            private readonly HostInfo _host;
            public HostContext(HostInfo host) { _host = host; }
            public IUserContext Context { get { return _host; } }
            public void Dispose() { }
            public bool EnsureIsOpen(IApplicationContextDetails details) { throw new NotSupportedException(); }
            public void OpenDatabase(IApplicationContextDetails details, bool isNew) { throw new NotSupportedException(); }
            public void CloseDatabase() { throw new NotSupportedException(); }
            public void RefreshUserRights() { throw new NotSupportedException(); }
            public IApplicationContext Current { get { return null; } }
            public HostInfo CurrentHost { get { return _host; } }
            public IApplicationContext ProvisionDatabase(ProvisonCompanyContext context) { throw new NotSupportedException(); }
            public AccessContext Access { get { throw new NotSupportedException(); } }
        }

        private class HostManager : IHostContextManager
        {
            public readonly List<HostContext> Created = new List<HostContext>();
            public IHostContext Create(HostInfo host) { var c = new HostContext(host); Created.Add(c); return c; }
            public List<IApplicationContextBackup> GetVerifiedDatabases(bool create) { return new List<IApplicationContextBackup>(); }
        }

        private class ChangeListener
        {
            public readonly List<IUserContext> Changes = new List<IUserContext>();

            [EventSubscription(CurrentAppContextChange.ChangeEventTopic)]
            public void OnChanged(object sender, CurrentAppContextChange args) { Changes.Add(args.Context); }
        }

        #endregion

        private readonly HostManager _hosts = new HostManager();
        private readonly ChangeListener _listener = new ChangeListener();

        public ContextTests()
        {
            Loader.Instance.LoadProfile(ServiceLocation.ClientLocal, ServiceConfiguration.Test);
            Manager.RegisterHostContextManager("QuickBooks", lookup => _hosts);
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(_listener);
        }

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(_listener);
            Loader.Instance.Unload();
        }

        private static IContextManager Manager
        {
            get { return ServiceManager.Get<IContextManager>(); }
        }

        private static IUserContext Current()
        {
            IUserContext ctx;
            return RequestCurrentContextEventArgs.Publish(out ctx) ? ctx : null;
        }

        [Fact]
        public void ActiveCompanyIsRepublishedOnChangeAndReportedWhileOpen()
        {
            var company = new Host("QuickBooks Pro");

            new CurrentAppContextChange(company, null).Publish();
            // The same context announced again (an equal HostInfo) is not a change.
            new CurrentAppContextChange(new Host("QUICKBOOKS PRO"), null).Publish();
            Assert.Equal(new IUserContext[] { company }, _listener.Changes);

            // Active but not yet opened: nobody answers the request.
            Assert.Null(Current());

            // Asking for its host context opens it, through the registered host manager, once.
            Assert.Same(Manager[company], Manager[new Host("QuickBooks Pro")]);
            Assert.Single(_hosts.Created);
            Assert.Equal(company, Current());

            var other = new Host("QuickBooks Premier");
            new CurrentAppContextChange(other, null).Publish();
            Assert.Equal(new IUserContext[] { company, other }, _listener.Changes);
            Assert.Null(Current());
        }

        [Fact]
        public void ClosingTheActiveCompanyForgetsIt()
        {
            var company = new Host("QuickBooks Pro");
            new CurrentAppContextChange(company, null).Publish();
            Manager[company].ToString();

            Manager.CloseContext(company);

            Assert.Null(Current());
            Assert.False(Manager.IsOpen(company));
            // Forgotten, so announcing it again is a change again.
            new CurrentAppContextChange(company, null).Publish();
            Assert.Equal(2, _listener.Changes.Count);
        }
    }
}
