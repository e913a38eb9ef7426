/*
 * Wraps one named web method call and its arguments as a queued command. QueueType routes chunk
 * uploads and downloads to their own queues. Execute, run by the queue, invokes the method through
 * a freshly fetched IVaultApplicationClientProxy using the manager's credentials, and retries web
 * errors with backoff and subdomain rotation. Each exit from Execute reports a result or error
 * through Status, and failures other than an expired session are also reported to the
 * ConnectionManager.
 */
using System;
using System.Net;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Implementation.Commands;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;
using BelnoRen;

namespace PelvaVio.Client.Web.Implementation
{
    class WebInvocation : ICommandWithStatus, IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Read once from configuration, defaulting to 0. A positive value delays every Execute by
        /// that many milliseconds.
        /// </summary>
        private static readonly int WEB_LATENCY = ServiceManager.Get<IConfigurationManagerEx>().GetAppProperty("WEB_LATENCY", 0);

        private readonly IWebCommandStatus _status;
        private readonly string _name;
        private readonly object[] _args;
        private readonly ConnectionManager _manager;
        private TimeSpan _timeout;

        internal WebInvocation(IWebCommandStatus status, string name, object[] args, ConnectionManager manager)
        {
            _status = status;
            _name = name;
            _args = args;
            _manager = manager;

            // Defaults to two minutes and is applied to the proxy on each attempt; it can be
            // changed through Timeout before execution.
            _timeout = new TimeSpan(0, 2, 0);
        }

        public WorkQueue.Type QueueType
        {
            get
            {
                // Names are matched exactly and case-sensitively; any other name goes to the
                // Normal queue.
                if (_name == "DocUploadChunk")
                {
                    return WorkQueue.Type.Upload;
                }

                if (_name == "DocDownloadChunk")
                {
                    return WorkQueue.Type.Download;
                }


                return WorkQueue.Type.Normal;
            }
        }


        public TimeSpan Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public IWebCommandStatus Status => _status;

        public string Name => _name;

        public object[] Args => _args;

        #region ICommand Members
        public void Execute(IStatusAndControl control)
        {
            if (WEB_LATENCY > 0)
            {
                System.Threading.Thread.Sleep(WEB_LATENCY);
            }

            int retries = 0;

            while (true)
            {
                IVaultApplicationClientProxy proxy = null;
                try
                {
                    // A proxy is fetched anew on every attempt. It is then routed through the
                    // domain manager and given the current credentials and timeout.
                    proxy = ServiceManager.Instance.Get<IVaultApplicationClientProxy>();
                    
                    ConnectionManager.ProcessThroughDomainManager(proxy);
                    proxy.AuthenticationTokenValue = _manager.GetCredentials();
                    proxy.Timeout = Timeout;

                    object result = proxy.WebInvoke(Name, Args);
                    Status.ReportComplete(new CompleteDetailWithResult(result));

                    // Credentials are read back after the call and stored in the manager, so a
                    // token the proxy replaced during the call is kept for later invocations.
                    _manager.SetCredentials(proxy.AuthenticationTokenValue);
                }
                catch(WebException error)
                {
                    // Uses the same backoff as the ping probe, for example 100 to 499 ms after the
                    // first failure and 400 to 998 ms after the second. The subdomain rotation for
                    // the proxy's URI is requested before sleeping.
                    ++retries;
                    if (retries <= BusinessObjects.RetryHelper.RETRY_LIMIT)
                    {
                        Logger.WarnFormat("Web invocation failed retrying. Attempt: {0}", retries);
                        Logger.Warn(error);
                        BusinessObjects.DomainManager.RequestSubdomainSuffixRotation(ConnectionManager.ExtractUri(proxy));
                        System.Threading.Thread.Sleep(retries * new Random().Next( 100 * retries, 500));
                    }
                    else
                    {
                        _manager.ReportConnectionError(error);
                        Status.ReportComplete(new CompleteDetailWithResult(error));
                        break;
                    }

                    // continue restarts the loop with a new proxy; every other path reaches the
                    // break below.
                    continue;
                }
                catch (InvalidUsernameOrPassword authenticationRequired)
                {
                    // Invalid credentials publish session invalidation synchronously, then
                    // complete with an expired-session message that wraps the original error. This
                    // case is not reported to the manager as a connection error.
                    InvalidateSessionEventArgs.PublishSync();
                    Status.ReportComplete(new CompleteDetailWithResult(new InvalidUsernameOrPassword("Your session has expired. Sign in again.", authenticationRequired)));
                }
                catch (Exception error)
                {
                    _manager.ReportConnectionError(error);
                    Status.ReportComplete(new CompleteDetailWithResult(error));
                }

                break;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        public void Dispose()
        {
            // No-op
        }
    }
}
