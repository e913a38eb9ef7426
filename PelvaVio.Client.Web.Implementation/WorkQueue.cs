/*
 * Abstract base for the web work queues. Each one keeps the connection manager and its queue type
 * and is named after the type, for example "WebQueue.Upload".
 */
using System;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Threading.Implementation;

namespace PelvaVio.Client.Web.Implementation
{
    abstract class WorkQueue : PCQueueBase
    {
        /// <summary>
        /// WebInvocation.QueueType maps commands onto Download, Upload and Normal.
        /// </summary>
        public enum Type
        {
            Download,
            Upload,
            Normal,
            NetworkStatus,
        }

        protected ConnectionManager _manager;
        protected Type _queueType;

        protected WorkQueue(ConnectionManager manager, Type type, int maxThreads)
            : base(1, Math.Max(1, maxThreads), string.Format("WebQueue.{0}", type))
        {
            _manager = manager;
            _queueType = type;
        }
    }
}
