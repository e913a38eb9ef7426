/*
 * Connects the file-router task to its dialog form. The singleton UIManager gives its base class a
 * DialogContext whose create delegate is CreateDialog, and CreateDialog builds the form from the
 * task it is given.
 */
using System;
using System.Windows.Forms;

using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI;

using LogOutcome = PelvaVio.Core.Log.LogController.Outcome;

namespace PelvaVio.Client.FileRouter.UI
{
	/// <summary>
	/// File Router dialog.
	/// </summary>
	public static class FileRouterDlg
	{
		#region IUIManager CreateDialog Implementation

		public static Form CreateDialog(
			FileRouterTask fileRouterTask)
		{
			// The name is fully qualified because, inside this static class, a bare FileRouterDlg
			// would resolve to the class itself rather than to the form.
			return new PelvaVio.Client.FileRouter.UI.Dialogs.FileRouterDlg(
				fileRouterTask);
		}

		[Singleton(ServiceLocation.LocalClient, ServiceConfiguration.Single)]
		internal class UIManager :UIManager<FileRouterTask>,IDisposable
		{
			public UIManager()
				:base(CommonTasks.FileRouter,
					  new DialogContext(new DialogContext.CreateProc(CreateDialog)),
					  "event://FileRouterDlg/UpdateContext")
			{
			}

			public void Dispose()
			{
			}
		}

		#endregion
	}
}
