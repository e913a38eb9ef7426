/*
 * Bundles a completion sink with a StatusAndControl built over that same sink and the shutdown
 * state. A command can be given the status-and-control object while its owner reports completion
 * through this wrapper, whose ReportComplete just forwards to the sink.
 */
using PelvaVio.Core.Queues;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    internal class TransferStatusAndControlComplete : IStatusAndControlComplete
    {
        private IStatusComplete _complete;
        private StatusAndControl _control;

        internal TransferStatusAndControlComplete(IStatusComplete complete, IShutdownState state)
        {
            _complete = complete;
            _control = new StatusAndControl(complete, state);
        }

        #region IStatusAndControlComplete Members

        public void ReportComplete(CompleteDetail details)
        {
            _complete.ReportComplete(details);
        }

        public IStatusAndControl StatusAndControl
        {
            get { return _control; }
        }

        #endregion
    }
}
