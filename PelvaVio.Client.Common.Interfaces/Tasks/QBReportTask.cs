/*
 * Task context for the QBReport task type under the given owner window; its completion callback
 * does nothing.
 */
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	public class QBReportTask : IUITaskContext
	{
		public QBReportTask(IWin32Window owner) : base(owner, CommonTasks.QBReport) { }

		public override void Completed(object sender, TaskCompletedEventArgs args)
		{
		}
	}
}
