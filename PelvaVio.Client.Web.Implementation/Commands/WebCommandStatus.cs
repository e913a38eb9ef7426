/*
 * Lets a thread block on a queued web call. ReportComplete stores a result detail and signals an
 * event, and Wait then returns that detail's Result.
 */
using System.Threading;
using System.Windows.Forms;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Web.Implementation.Commands
{
    public class WebCommandStatus : IWebCommandStatus, IStatusComplete, IStatus
    {
        /// <summary>
        /// This event is set by ReportComplete with a result, and nothing here resets it.
        /// </summary>
        private readonly ManualResetEvent _complete = new ManualResetEvent(false);
        private readonly ManualResetEvent _cancel = new ManualResetEvent(false);
        private CompleteDetailWithResult _result;

        public void ReportComplete(CompleteDetailWithResult result)
        {
            _result = result;
            _complete.Set();
        }

        public void ReportComplete(CompleteDetail details)
        {
        }

        public object Wait()
        {
            // Polls the event every 10 ms and pumps Windows Forms messages in between, so a
            // UI-thread caller stays responsive; the loop has no timeout.
            while (!_complete.WaitOne(10, false))
            {
                Application.DoEvents();
            }
            // Result rethrows the stored error when the call did not succeed.
            return _result.Result;
        }

        public WaitHandle CancelHandle
        {
            get { return _cancel; }
        }

        public CancelReason CancelReason
        {
            get { return CancelReason.Forced; }
        }

        public void ClearStatus()
        {
        }

        public void ReportError(ErrorDetail error)
        {
        }

        public void ReportProgress(ProgressDetail progress)
        {
        }

        public void ReportStatus(StatusDetail status)
        {
        }

        public void ReportData(object data)
        {
        }
    }
}
