using System;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.UI.Dialogs
{
    /// <summary>
    /// Shows the progress of a task that may finish after its delegate returns (one that only
    /// starts the work, such as a scan queued elsewhere): the dialog closes when the task reports
    /// its completion, as ProgressDlg's does.
    /// </summary>
    public class ProgressDlg2 : ProgressDlg
    {
        public ProgressDlg2(Action<IStatusComplete> task)
            : base(new ExecuteTaskDelegate(task), false)
        {
        }
    }
}
