using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Controllers;
using PelvaVio.Client.DataModel.GettingStarted;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
	/// <summary>
	/// The last page: the template is saved (or its setup was skipped). Next ("Import Clients")
	/// closes the wizard and then asks for the client import
	/// ("event://PelvaVio/RequestImportClients"), which is refused while the wizard is open.
	/// </summary>
	internal class ImportClientPanel : UserControl, IWizardPanel
	{
		private readonly GettingStartedDlg _owner;
		private readonly GettingStartedController _data;
		private bool _importRequested;

		public event EventHandler ValidationChanged
		{
			// Moving on is always allowed, so the page never reports a change.
			add { }
			remove { }
		}

		public ImportClientPanel(GettingStartedDlg owner)
		{
			_owner = owner;
			_data = owner.Controller;

			string title = _data.WizardSkipped ? Resources.ClientImport_TitleSetupSkipped : Resources.ClientImport_TitleSetupComplete;
			string text = (_data.WizardSkipped ? Resources.ClientImport_WizardTitleWizardSkipped : Resources.ClientImport_WizardTitleWizardComplete) +
				" " + (_data.IsDms ? Resources.ClientImport_SubTitleDMS : Resources.ClientImport_SubTitle);
			Panel content = PageLayout.Build(this, title, text);
			content.Controls.Add(new Label
			{
				Dock = DockStyle.Top,
				Height = 60,
				Text = "Click Import Clients to close this wizard and start the client import, or Cancel to import later from the Import Clients menu item."
			});
			_owner.FormClosed += OwnerOnFormClosed;
		}

		public Control CreatePanel()
		{
			return this;
		}

		public void OnShown()
		{
			_owner.Title = _data.IsDms ? Resources.ClientImport_Title_DMS : Resources.PageTitle_ImportClients;
			_owner.SubTitle = _data.IsDms ? Resources.ClientImport_SubTitleDMS : Resources.ClientImport_SubTitle;
			_data.CurrentStep = WizardStep.Step.Step11;
		}

		public bool CanRevisit()
		{
			return false;
		}

		public bool CanMovePrev()
		{
			return !_data.WizardSkipped;
		}

		public bool CanMoveNext(ref string text)
		{
			text = Resources.Step_ImportClients;
			return true;
		}

		public bool OnMoveNext(out IWizardPanel nextPanel)
		{
			// A null next panel closes the wizard; the import is asked for once it is closed.
			_importRequested = true;
			_owner.DialogResult = DialogResult.OK;
			nextPanel = null;
			return true;
		}

		public bool CanCancel()
		{
			return true;
		}

		public void OnCancel(CancelEventArgs e)
		{
		}

		private void OwnerOnFormClosed(object sender, FormClosedEventArgs e)
		{
			_owner.FormClosed -= OwnerOnFormClosed;
			if (_importRequested)
			{
				RequestImportClientsEventArgs.Publish(this);
			}
		}
	}
}
