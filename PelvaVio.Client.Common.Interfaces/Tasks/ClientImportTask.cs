using System.Windows.Forms;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
	/// <summary>
	/// Task context for the client import task, which does nothing when it completes.
	/// </summary>
	public class ClientImportTask : IUITaskContext
	{
		public ClientImportTask(IWin32Window owner)
			: base(owner, CommonTasks.ImportClients)
		{
		}

		/// <summary>
		/// Called upon task completion.
		/// </summary>
		/// <param name="sender">Object completing task.</param>
		/// <param name="args">Task completed arguments.</param>
		public override void Completed(object sender, Core.Status.TaskCompletedEventArgs args)
		{
		}
	}
}
