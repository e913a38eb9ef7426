/*
 * A wizard page that builds the source folder template from one client folder. Leaving the path
 * box and Browse both lead to ChangePath. ChangePath loads the folder into the single
 * FolderTemplateInfo the page keeps, redraws the tree preview and hands that object to the shared
 * controller as SourceTemplate. It then raises ValidationChanged, so the wizard asks CanMoveNext
 * again. Next always goes on to IdentifyTaxEngagementFoldersPanel, and Cancel marks the
 * controller's wizard as cancelled.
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
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
	/// <summary>
	/// Without Intuit DMS the template comes from the firm's own client folders: the user picks
	/// the folder of one client (typed, or Browse) and its subfolders become the source template
	/// (FolderTemplateInfo). Next needs a folder with subfolders.
	/// </summary>
	internal class FolderTemplatePreview : UserControl, IWizardPanel
	{
		private static readonly ILog Logger = LogManager.GetLogger();

		private readonly GettingStartedDlg _owner;
		private readonly GettingStartedController _data;
		/// <summary>
		/// One instance is reused for every path tried, so after the first good load the
		/// controller's SourceTemplate is this same object.
		/// </summary>
		private readonly FolderTemplateInfo _templateInfo = new FolderTemplateInfo();
		private readonly TextBox _templatePath;
		private readonly Panel _preview;

		public event EventHandler ValidationChanged;

		public FolderTemplatePreview(GettingStartedDlg owner)
		{
			_owner = owner;
			_data = owner.Controller;

			Panel content = PageLayout.Build(this, Resources.PageTitle_CustomFolderSource, Resources.PageSubTitle_CustomFolderSource);

			GroupBox source = PageLayout.Group(Resources.GroupHdrLeft_UserDefinedTemplate, DockStyle.Left);
			var pathLabel = new Label { Text = Resources.CustomTemplateFolderTextBox_UserDefinedTemplate, Dock = DockStyle.Top, Height = 20 };
			_templatePath = new TextBox { Dock = DockStyle.Top };
			// A typed folder is read when the box is left (Enter belongs to the wizard's Next).
			_templatePath.Leave += (s, e) => { if (_templatePath.Text != _templateInfo.Path) ChangePath(_templatePath.Text); };
			var browse = new Button { Text = "Browse...", Size = new Size(75, 23), Location = new Point(0, 6) };
			browse.Click += BrowseClicked;
			var browsePanel = new Panel { Dock = DockStyle.Top, Height = 34 };
			browsePanel.Controls.Add(browse);
			var sourceDesc = new Label { Text = Resources.GroupDescLeft_UserDefinedTemplate, Dock = DockStyle.Fill, ForeColor = Color.DimGray, Padding = new Padding(0, 8, 0, 0) };
			// Top-docked controls added later are laid out first, so this order stacks label, text
			// box, then Browse, with the description filling the rest.
			source.Controls.Add(sourceDesc);
			source.Controls.Add(browsePanel);
			source.Controls.Add(_templatePath);
			source.Controls.Add(pathLabel);

			GroupBox preview = PageLayout.Group(Resources.CreateTaxEngagement_TreeviewGroupHdr, DockStyle.Fill);
			_preview = new Panel { Dock = DockStyle.Fill };
			preview.Controls.Add(_preview);

			// Adding the Fill group before the Left group lets the source group dock first, so the
			// preview gets the remaining width.
			content.Controls.Add(preview);
			content.Controls.Add(source);
		}

		public Control CreatePanel()
		{
			return this;
		}

		public void OnShown()
		{
			_owner.Title = Resources.PageTitle_PreviewCurrentTemplate;
			_owner.SubTitle = Resources.PreviewTemplateSubHeader;
			_data.CurrentStep = WizardStep.Step.SourceTemplate;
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
			// SourceTemplate stays null until a folder has loaded.
			return _data.SourceTemplate != null && _data.SourceTemplate.HasFolders;
		}

		public bool OnMoveNext(out IWizardPanel nextPanel)
		{
			nextPanel = new IdentifyTaxEngagementFoldersPanel(_owner);
			return true;
		}

		public bool CanCancel()
		{
			return true;
		}

		public void OnCancel(CancelEventArgs e)
		{
			_data.WizardCancelled = true;
			Dispose();
		}

		private void BrowseClicked(object sender, EventArgs e)
		{
			// The dialog opens at whatever is typed in the box.
			using (var dialog = new FolderBrowserDialog { SelectedPath = _templatePath.Text, ShowNewFolderButton = false })
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					ChangePath(dialog.SelectedPath);
				}
			}
		}

		/// <summary>
		/// Reads the folder's subfolders into the template. A folder without subfolders, or with
		/// too many, is refused with the reason and the previous template stays.
		/// </summary>
		private void ChangePath(string path)
		{
			try
			{
				_templateInfo.ChangePath(path);
				// Path and the box's text are set only after loading succeeds. After a failure the
				// typed text still differs from Path, so leaving the box again retries the load.
				_templateInfo.Path = path;
				_templatePath.Text = path;

				_preview.Controls.Clear();
				_preview.Controls.Add(new TemplateTreeview(_templateInfo, false) { Dock = DockStyle.Fill });
				_data.SourceTemplate = _templateInfo;
			}
			catch (Exception ex)
			{
				Logger.Warn(ex);
				Utilities.DisplayMessage(this, "Folder Template Error", ex.Message);
			}

			// This is raised after success and failure alike, so Next's state is always checked
			// again.
			if (ValidationChanged != null)
			{
				ValidationChanged(this, EventArgs.Empty);
			}
		}
	}
}
