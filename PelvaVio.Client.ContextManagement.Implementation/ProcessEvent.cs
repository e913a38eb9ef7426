/*
 * A queued command that publishes one application event to its host when a worker thread runs it.
 */
using System;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Queues;

namespace PelvaVio.Client.ContextManagement.Implementation {
    class ProcessEvent : ICommand {
        private IApplicationEvent _event;
        private HostInfo _hostInfo;
        static readonly ILog Logger = LogManager.GetLogger();
        public ProcessEvent(HostInfo hostInfo, IApplicationEvent appEvent) {
            _hostInfo = hostInfo;
            _event = appEvent;
        }

        #region ICommand Members

        public void Execute(IShutdownState state) {
            bool done = true;
            // done is cleared before the attempt, so the loop makes at most one pass, and none if
            // shutdown was already requested.
            while (done && !state.ShutdownState) {
                done = false;
                try {
                    _event.Publish(_hostInfo);
                } catch (OperationCanceledException) {
                    Logger.Info("Execute ignoring command because connection not available");
                }
            }
        }

        public void Dispose() { }

        #endregion
    }
}
