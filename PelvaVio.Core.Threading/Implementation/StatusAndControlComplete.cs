/*
 * Pairs the caller's completion sink with a StatusAndControl view over the same status and the
 * queue's shutdown state. CommandWraper gives the view to the command and sends the final
 * ReportComplete back to the caller.
 */
namespace PelvaVio.Core.Threading.Implementation
{
    using PelvaVio.Core.Queues;
    using PelvaVio.Core.Threading.Interfaces;

    internal class StatusAndControlComplete : IStatusAndControlComplete
    {
        private IStatusComplete _complete;
        private IStatusAndControl _control;

        internal StatusAndControlComplete(IStatusComplete complete, IShutdownState state)
        {
            _complete = complete;
            // The view is built once here and returned on every access.
            _control = new StatusAndControl(complete, state);
        }

        #region IStatusAndControlComplete Members

        public IStatusAndControl StatusAndControl
        {
            get { return _control; }
        }

        public void ReportComplete(CompleteDetail details)
        {
            _complete.ReportComplete(details);
        }

        #endregion IStatusAndControlComplete Members
    }
}
