using System;
using System.Windows.Forms;
using PelvaVio.Client.Import.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
	/// <summary>
	/// Answers "event://PelvaVio/BindAccountEventArgs" (published by the file pickup when the firm
	/// of the picked-up files matches no account) with BindAccountDlg: the account the user picks
	/// is handed back, Cancel leaves the event unanswered.
	/// </summary>
	[Singleton(ServiceLocation.Local, ServiceConfiguration.ClientDependent, Priority = ServiceLoadPriority.UI)]
	internal class BindAccountHandler : IDisposable
	{
		private BindAccountHandler()
		{
			ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
		}

		[EventSubscription(BindAccountEventArgs.EventTopic)]
		public void OnBindAccount(object sender, BindAccountEventArgs args)
		{
			using (var dialog = new BindAccountDlg())
			{
				if (dialog.ShowDialog() == DialogResult.OK && dialog.SelectedAccount != null)
				{
					args.AccountName = dialog.SelectedAccount.Name;
					args.Account = dialog.SelectedAccount.Id;
					args.Success = true;
				}
			}
		}

		public void Dispose()
		{
			ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
		}
	}
}
