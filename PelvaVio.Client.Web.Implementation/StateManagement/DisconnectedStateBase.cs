/*
 * Base for connection states in which the web service is not used. Every invocation is cancelled
 * at once, and every sign-in or error transition leaves the state unchanged. Subclasses decide
 * when to leave by calling IsWebServiceAccessible, which probes the service's Ping page over HTTP
 * at most once a minute and caches the answer. ConnectionDetails reports Disconnected together
 * with the sign-in status and error the state was created with.
 */
using System;
using System.Net;
using System.Threading;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Web.Implementation.Commands;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.Web.Implementation.StateManagement
{
    class DisconnectedStateBase : State
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private Exception _error;
        private SignInStatus _signIn;
        /// <summary>
        /// Starts one hour in the past so the first accessibility check probes immediately instead
        /// of returning the cached value.
        /// </summary>
        private DateTime _lastTest = DateTime.Now.AddHours(-1);
        private bool _lastSuccess = true;

        internal DisconnectedStateBase(ConnectionManager manager, SignInStatus signIn, Exception error)
            : base(manager)
        {
            _error = error;
            _signIn = signIn;
        }

        internal override State Enqueue(WebInvocation invocation)
        {
            // Invocations are not queued; each completes immediately with
            // OperationCanceledException, and the state stays the same.
            invocation.Status.ReportComplete(new CompleteDetailWithResult(new OperationCanceledException()));

            return this;
        }

        protected bool IsWebServiceAccessible()
        {
            if (NetworkState.Connected)
            {
                // A probe runs only when more than one minute has passed since the last one, and
                // calls in between return the cached result. A disconnected network returns false
                // without probing or touching the cache.
                if ((DateTime.Now - _lastTest).TotalMinutes > 1)
                {
                    _lastTest = DateTime.Now;
                    _lastSuccess = TestWebServiceAccessible();
                }

                return _lastSuccess;
            }

            return false;
        }

        private bool TestWebServiceAccessible()
        {
            int retries = 0;
            Uri uri = null;

            while (true)
            {
                uri = null;
                try
                {
                    var webClient = new WebClient();
                    // Ping.aspx is resolved against ConnectionManager.Url: a base path ending in a
                    // slash keeps its last segment, while one without the slash has that segment
                    // replaced. The result then goes through DomainManager.ProcessUri.
                    uri = PelvaVio.Client.BusinessObjects.DomainManager.ProcessUri(new Uri(new Uri(ConnectionManager.Url), "Ping.aspx"));
                    var response = webClient.DownloadString(uri);
                    if (String.IsNullOrEmpty(response))
                    {
                        return false;
                    }

                    // Only a body equal to SUCCESS after trimming, in any letter case, counts as
                    // reachable.
                    if (string.IsNullOrEmpty(response) || !string.Equals(response.Trim(), "SUCCESS", StringComparison.OrdinalIgnoreCase))
                    {
                        return false;
                    }

                    return true;
                }
                catch (ThreadAbortException)
                {
                    // A thread abort is rethrown so it is not logged and swallowed as a connection
                    // error.
                    throw;
                }
                catch (WebException warning)
                {
                    // Web errors are retried up to RetryHelper.RETRY_LIMIT times. Each retry
                    // sleeps retries times a random value from 100 * retries up to 499 ms: attempt
                    // 1 waits 100 to 499 ms, and attempt 2 waits 400 to 998 ms. It then requests a
                    // subdomain suffix rotation for the failed URI.
                    ++retries;
                    if (retries <= BusinessObjects.RetryHelper.RETRY_LIMIT)
                    {
                        Thread.Sleep(retries*new Random().Next(100*retries, 500));
                        PelvaVio.Client.BusinessObjects.DomainManager.RequestSubdomainSuffixRotation(uri);
                    }
                    else
                    {
                        // Once retries are used up, the failure is logged as a warning and the
                        // probe reports false.
                        Logger.Warn("Unable to connect", warning);
                        break;
                    }
                }
                catch(Exception error)
                {
                    // Any other error ends the probe at once, without a retry.
                    Logger.Error("Connection error", error);
                    break;
                }
            }

            return false;
        }
        
        internal override State SignIn()
        {
            return this;
        }

        internal override State SignOff()
        {
            return this;
        }

        internal override State SignInCancelled()
        {
            return this;
        }

        internal override State SignInFailed(Exception error)
        {
            return this;
        }

        internal override State ConnectionError(Exception error)
        {
            return this;
        }

        internal override State SignInComplete()
        {
            return this;
        }

        internal override ConnectionDetails ConnectionDetails => new ConnectionDetails(NetworkStatus.Disconnected, _signIn, ConnectionManager.Url, _error);

        protected override void Process()
        {
            // Adds nothing beyond State.Process, which publishes this state's ConnectionDetails.
            base.Process();
        }
    }
}
