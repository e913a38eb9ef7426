/*
 * Pairs the upload-tagged-document task with its dialog. The singleton UIManager registers under
 * CommonTasks.UploadTaggedDocument with a DialogContext that calls CreateDialog, and CreateDialog
 * passes the task into a new UploadTaggedDocumentDlg form.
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
	/// Upload Tagged Document dialog.  
	/// 
	/// </summary>
	public static class RouteTaggedDocumentDlg
	{
		#region IUIManager Implementation

		public static Form CreateDialog(
			UploadTaggedDocumentTask uploadTaggedDocTask)
		{
			return new PelvaVio.Client.FileRouter.UI.Dialogs.UploadTaggedDocumentDlg(
				uploadTaggedDocTask);
		}

		[Singleton(ServiceLocation.LocalClient, ServiceConfiguration.Single)]
		internal class UIManager :UIManager<UploadTaggedDocumentTask>,IDisposable
		{
			public UIManager()
				:base(CommonTasks.UploadTaggedDocument,
					  new DialogContext(new DialogContext.CreateProc(CreateDialog)), 
					  "event://RouteTaggedDocumentDlg/UpdateContext")
			{
			}

			public void Dispose()
			{
			}
		}

		#endregion
	}
}
