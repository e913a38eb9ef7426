using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.FileBackup.UI
{
	/// <summary>
	/// Static member class providing access to the FileRestoreTask UIManager instance and UI construction method
	/// </summary>
	public static class FileRestoreDlg
	{
		/// <summary>
		/// Creates an instance of the FileRestoreTask form
		/// </summary>
		/// <param name="context">Object context</param>
		/// <returns>Reference to the form</returns>
		public static Form CreateDialog(PelvaVio.Client.Common.Interfaces.Tasks.FileRestoreTask context)
		{
			// Fully qualified so the Dialogs form is built, not this same-named static class; the
			// form receives the restore task as its context.
			return new PelvaVio.Client.FileBackup.UI.Dialogs.FileRestoreDlg(context);
		}

		/// <summary>
		/// UIManager binding the FileRestoreTask to its dialog
		/// </summary>
		[Singleton(ServiceLocation.Client, ServiceConfiguration.Shared)]
		internal class UIManager : UIManager<FileRestoreTask>
		{
			/// <summary>
			/// A single shared client instance; the event name must match the one FileRestoreTask
			/// raises for the open dialog to refresh.
			/// </summary>
			public UIManager()
				: base(CommonTasks.FileRestore, new DialogContext(FileRestoreDlg.CreateDialog), "event://FileRestoreTask/UpdateContext")
			{
			}
		}
}
}
