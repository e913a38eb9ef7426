/*
 * Registers the check-for-updates task with a local, shared singleton UI manager whose dialog
 * factory builds the update form.
 */
using System.Windows.Forms;

using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.Utils.Services;
using PelvaVio.Resources;

namespace PelvaVio
{
	public static class CheckForUpdatesDlg
	{
		[Singleton(ServiceLocation.Local, ServiceConfiguration.Shared)]
		internal class UIManager : UIManager<IUITaskContext>
		{
			public UIManager() : base(CommonTasks.CheckForUpdates, new DialogContext(CreateDialog), "event://FileBackupTask/UpdateContext")
			{
			}
		}

		/// <summary>
		/// Returns a new UpdateForm on every call, whatever context is passed.
		/// </summary>
		public static Form CreateDialog(IUITaskContext context)
		{
			return new UpdateForm();
		}
	}
}
