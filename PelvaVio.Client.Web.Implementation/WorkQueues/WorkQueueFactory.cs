/*
 * Supplies the work queues a connection manager needs, with one factory registered for the
 * production configuration and one for the test mock configuration. The production factory builds
 * dedicated upload and download transfer queues. The test factory uses plain normal queues for
 * both, so transfers there never take the direct HTTP path. Every queue built here allows one
 * thread.
 */
using System;
using BelnoRen;
using PelvaVio.Core;
using PelvaVio.Core.Services;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Web.Implementation.WorkQueues
{
    internal class NormalWorkQueue : WorkQueue
    {
        internal NormalWorkQueue(ConnectionManager owner)
            : base(owner, Type.Normal, 1) { }

        protected override void OnUnhandledException(object sender, Exception e)
        {
            // The error is reported to the connection manager first and then passed to the base
            // handler.
            _manager.ReportConnectionError(e);
            base.OnUnhandledException(sender, e);
        }
    }

    internal class NetworkStatusQueue : WorkQueue
    {
        internal NetworkStatusQueue(ConnectionManager owner)
            : base(owner, Type.NetworkStatus, 1)
        {
            // Connection detection is queued only when the loader signals completion, with a
            // NullStatus as its status object.
            Loader.Instance.LoadComplete += delegate(object sender, EventArgs e) 
            { 
                Enqueue(new NullStatus(), new DetectConnection(owner)); 
            };
        }
    }

    [ServiceImplementation(ServiceLocation.Remote, ServiceConfiguration.Production, typeof(IWorkQueueFactory))]
    internal class ProductionQueueFactory : IWorkQueueFactory
    {
        public WorkQueue MakeNormalWorkQueue(ConnectionManager manager) { return new NormalWorkQueue(manager); }
        public WorkQueue MakeNetworkStatusQueue(ConnectionManager manager) { return new NetworkStatusQueue(manager); }
        public WorkQueue MakeWorkQueueDownload(ConnectionManager manager) {    return new WorkQueueDownload(manager);       }
        public WorkQueue MakeWorkQueueUpload(ConnectionManager manager) { return new WorkQueueUpload(manager); }
    }

    [ServiceImplementation(ServiceLocation.Remote, ServiceConfiguration.TestMock, typeof(IWorkQueueFactory))]
    internal class TestQueueFactory : IWorkQueueFactory
    {
        public WorkQueue MakeNormalWorkQueue(ConnectionManager manager) { return new NormalWorkQueue(manager); }
        public WorkQueue MakeNetworkStatusQueue(ConnectionManager manager) { return new NetworkStatusQueue(manager); }
        /// <summary>
        /// Download and upload get a NormalWorkQueue here, so invocations are not checked against
        /// the transfer method names.
        /// </summary>
        public WorkQueue MakeWorkQueueDownload(ConnectionManager manager) {  return new NormalWorkQueue(manager);  }
        public WorkQueue MakeWorkQueueUpload(ConnectionManager manager) { return new NormalWorkQueue(manager); }
    }
}
