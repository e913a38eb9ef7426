using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.FileBackup.UI
{
	/// <summary>
	/// Static member class providing access to the AutomaticBackupTask UIManager instance and UI construction method
	/// </summary>
	public static class AutomaticBackupDlg
	{
		/// <summary>
		/// Creates an instance of the AutomaticBackupTask form
		/// </summary>
		/// <param name="context">Object context</param>
		/// <returns>Reference to the form</returns>
		public static Form CreateDialog(PelvaVio.Client.Common.Interfaces.Tasks.AutomaticBackupTask context)
		{
			// The fully qualified name is needed because the enclosing static class has the same
			// name as the form class in the Dialogs namespace; the form itself receives the task
			// as its context.
			return new PelvaVio.Client.FileBackup.UI.Dialogs.AutomaticBackupDlg(context);
		}

		/// <summary>
		/// UIManager binding the AutomaticBackupTask to its dialog
		/// </summary>
		[Singleton(ServiceLocation.Client, ServiceConfiguration.Shared)]
		internal class UIManager : UIManager<AutomaticBackupTask>
		{
			/// <summary>
			/// One shared client instance is registered; the event name must match the one the task
			/// raises, or an open dialog will not refresh when the context changes.
			/// </summary>
			public UIManager()
				: base(CommonTasks.AutomaticBackup, new DialogContext(AutomaticBackupDlg.CreateDialog), "event://AutomaticBackupTask/UpdateContext")
			{
			}
		}
}
}
