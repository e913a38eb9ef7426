/*
 * Polls network availability once a second until cancelled, reporting each result to
 * ConnectionManager. When connected, it also gives the manager a chance to run its idle check.
 */
using System;
using System.Threading;
using Microsoft.Win32;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Web.Implementation
{
    internal class DetectConnection : ICommandWithStatus, IDisposable
    {
        private ConnectionManager _manager;

        public DetectConnection(ConnectionManager manager)
        {
            _manager = manager;
        }
        public void Execute(IStatusAndControl control)
        {
            while (!control.Cancelled)
            {
                // The sleep comes before each check, so the first report arrives about a second
                // after Execute starts.
                Thread.Sleep(1000);
                try
                {
                    bool connected = IsNetworkConnected();
                    // The lock is held across the report so the check's transition is not
                    // interleaved with other transitions; ConnectionManager re-enters the same
                    // lock.
                    lock (_manager.TransitionSync)
                    {
                        if (!connected)
                            _manager.ReportConnectionError(new BelnoRen.Client.NetworkUnavailableException());
                        else
                            _manager.ReportNetworkAvailable();
                    }

                    // The idle hook runs outside the lock because it can make a server call.
                    if (connected)
                        _manager.OnConnectionIdle();
                }
                catch (ThreadAbortException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    // Errors are logged and polling continues; an abort is rethrown above.
                    LogManager.GetLogger().Error(ex);
                }
            }
        }

        private bool IsNetworkConnected()
        {
            // With DetectNetwork set to false, every check reports connected; the default is true.
            var detectNetwork = ServiceManager.Instance.Get<IConfigurationManagerEx>().GetAppProperty("DetectNetwork", true);
            if (!detectNetwork)
                return true;

            return NetworkState.Connected;
        }

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion
    }
}
