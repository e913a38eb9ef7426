/*
 * Wizard page that explains the client-visible folders, previews them and records whether finished
 * returns are shared. The constructor reads the current choice from the shared
 * GettingStartedController and writes it back on each radio change, so the choice survives moving
 * back and forward. The preview is an in-memory TemplateInfo named after the engagement pattern;
 * it is only displayed and never stored. OnMoveNext hands off to a new ViewAndCompareTemplates
 * page, and OnShown marks step 7 in the controller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Controllers;
using PelvaVio.Client.DataModel.GettingStarted;
using PelvaVio.Client.DataModel.Templates;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
	/// <summary>
	/// Shows the folders every engagement shares with its client (organizer, source documents,
	/// tax returns) and asks whether completed tax returns are shared with the client too
	/// (ShareCompleteReturnWithClients); the next page builds and compares the final template.
	/// </summary>
	internal class CreateClientSharingFolders : UserControl, IWizardPanel
	{
		private readonly GettingStartedDlg _owner;
		private readonly GettingStartedController _data;
		private readonly RadioButton _shareReturns;
		private readonly RadioButton _keepReturns;

		public event EventHandler ValidationChanged;

		public CreateClientSharingFolders(GettingStartedDlg owner)
		{
			_owner = owner;
			_data = owner.Controller;

			// Build returns the empty content area below the title and description, and the tip
			// title at the end of the description becomes a link to the tip.
			Panel content = PageLayout.Build(this, Resources.CreateClientSharingFolders_Header, Resources.CreateClientSharingFolders_SubHeader,
				Resources.CreateClientSharingFolders_WhatIsClientSharing_TipTitle, Resources.CreateClientSharingFolders_WhatIsClientSharin_TipText);

			GroupBox folders = PageLayout.Group(Resources.CreateClientSharingFolders_ClientSharingGroupBoxHdr, DockStyle.Left);
			var text = new Label
			{
				Dock = DockStyle.Top,
				Height = 150,
				Text = Resources.CreateClientSharingFolders_SharingGroupDesc + "\r\n\r\n" +
					"Client Organizer: " + Resources.ClientSharingFolders_OrganizerDesc + "\r\n\r\n" +
					"Client Source Documents: " + Resources.ClientSharingFolders_SourceDocsDesc + "\r\n\r\n" +
					"Client Tax Returns: " + Resources.ClientSharingFolders_TaxReturnsDesc
			};
			var shareGroup = new GroupBox { Text = Resources.SelectSharedTaxReturns_IncludeSharingGroupBox, Dock = DockStyle.Fill, Padding = new Padding(6) };
			_keepReturns = new RadioButton { Text = Resources.SelectSharedTaxReturns_Option2, Dock = DockStyle.Top, Height = 36 };
			// Because it is added second, _shareReturns is docked first and appears above
			// _keepReturns. The same rule puts the description label above shareGroup and puts the
			// folders group to the left of the preview.
			_shareReturns = new RadioButton { Text = Resources.SelectSharedTaxReturns_Option1, Dock = DockStyle.Top, Height = 36 };
			_shareReturns.Checked = _data.ShareCompleteReturnWithClients;
			_keepReturns.Checked = !_data.ShareCompleteReturnWithClients;
			// One handler is enough because the two radios share a group, so picking either one
			// flips _shareReturns.Checked. It is attached after the initial state is set, so that
			// setup neither writes back nor raises ValidationChanged.
			_shareReturns.CheckedChanged += ShareReturnsOnCheckedChanged;
			shareGroup.Controls.Add(_keepReturns);
			shareGroup.Controls.Add(_shareReturns);
			folders.Controls.Add(shareGroup);
			folders.Controls.Add(text);

			GroupBox preview = PageLayout.Group(Resources.CreateClientSharingFolders_ClientSharingPreviewGroupBoxHdr, DockStyle.Fill);
			var clientView = new TemplateInfo();
			// A null pattern gives an unnamed root instead of a null name.
			clientView.Template.Name = _data.TaxEngagementPattern ?? "";
			clientView.Template.Folders.Add(new TemplateItem("Client Organizer") { FolderType = TemplateItem.FolderTypes.ClientOrganizerFolder });
			clientView.Template.Folders.Add(new TemplateItem("Client Source Documents") { FolderType = TemplateItem.FolderTypes.ClientSourceDocumentsFolder });
			clientView.Template.Folders.Add(new TemplateItem("Client Tax Returns") { FolderType = TemplateItem.FolderTypes.ClientTaxReturnFolder });
			preview.Controls.Add(new TemplateTreeview(clientView, true) { Dock = DockStyle.Fill });

			content.Controls.Add(preview);
			content.Controls.Add(folders);
		}

		public Control CreatePanel()
		{
			return this;
		}

		public void OnShown()
		{
			_owner.Title = Resources.CreateClientSharingFolders_DialogHeader;
			_owner.SubTitle = Resources.CreateClientShareFolders_DialogSubHeader;
			_data.CurrentStep = WizardStep.Step.Step7;
		}

		public bool CanRevisit()
		{
			return true;
		}

		public bool CanMovePrev()
		{
			return true;
		}

		public bool CanMoveNext(ref string text)
		{
			// Either answer is acceptable, so this page never blocks moving on.
			return true;
		}

		public bool OnMoveNext(out IWizardPanel nextPanel)
		{
			nextPanel = new ViewAndCompareTemplates(_owner);
			return true;
		}

		public bool CanCancel()
		{
			return true;
		}

		public void OnCancel(CancelEventArgs e)
		{
			// Cancel marks the whole wizard as cancelled in the shared controller before the page
			// disposes itself.
			_data.WizardCancelled = true;
			Dispose();
		}

		private void ShareReturnsOnCheckedChanged(object sender, EventArgs e)
		{
			_data.ShareCompleteReturnWithClients = _shareReturns.Checked;
			if (ValidationChanged != null)
			{
				ValidationChanged(this, EventArgs.Empty);
			}
		}
	}
}
