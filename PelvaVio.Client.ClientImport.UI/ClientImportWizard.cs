using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.ClientImport.UI.Pages;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;

namespace PelvaVio.Client.ClientImport.UI
{
	/// <summary>
	/// The Import Clients task: a wizard that finds the importers and accounts
	/// (DiscoveringProducts), lets the user pick the source and target account
	/// (SelectImportSource) and imports the chosen clients (ImportStatusPanel).
	/// ClientImportManager spawns the task on "event://PelvaVio/RequestImportClients".
	/// </summary>
	public static class ClientImportWizard
	{
		public static Form CreateDialog(ClientImportTask context)
		{
			var wizard = new WizardDialog
			{
				HeaderImage = ClientArtwork.backup_48,
				TitleText = Resources.ImportClientsTitle,
				SubTitleText = Resources.ImportClientsSubtitle
			};
			wizard.ShowPanel(new DiscoveringProducts(wizard));
			return wizard;
		}

		[PelvaVio.Singleton(PelvaVio.ServiceLocation.Local, PelvaVio.ServiceConfiguration.Normal, Priority = ServiceLoadPriority.UI)]
		internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<ClientImportTask>
		{
			public UIManager() : base(CommonTasks.ImportClients, new DialogContext(CreateDialog), "event://ClientImportTask/UpdateContext")
			{
			}
		}
	}
}
