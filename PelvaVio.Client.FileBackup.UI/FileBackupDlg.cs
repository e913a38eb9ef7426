using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.FileBackup.UI
{
	/// <summary>
	/// Static member class providing access to the FilebackupTask UIManager instance and UI construction method
	/// </summary>
	public static class FileBackupDlg
	{
		/// <summary>
		/// Creates an instance of the FilebackupTask form
		/// </summary>
		/// <param name="context">Object context</param>
		/// <returns>Reference to the form</returns>
		public static Form CreateDialog(PelvaVio.Client.Common.Interfaces.Tasks.FileBackupTask context)
		{
			// Fully qualified to reach the Dialogs form rather than this static class of the same
			// name; the task is handed to the form unchanged.
			return new PelvaVio.Client.FileBackup.UI.Dialogs.FileBackupDlg(context);
		}

		/// <summary>
		/// UIManager binding the FileBackupTask to its dialog
		/// </summary>
		[Singleton(ServiceLocation.Client, ServiceConfiguration.Shared)]
		internal class UIManager : UIManager<FileBackupTask>
		{
			/// <summary>
			/// Shared on the client as a single instance; the update event string must match what
			/// FileBackupTask raises, or open dialogs stop refreshing.
			/// </summary>
			public UIManager()
				: base(CommonTasks.FileBackup, new DialogContext(FileBackupDlg.CreateDialog), "event://FileBackupTask/UpdateContext")
			{
			}
		}
}
}
