/*
 * Lists every selector of every entity in the migration control as a row and lets the user change
 * one through BrowseTemplateFolders. The control is never edited in place: each confirmed edit
 * rebuilds the entity and the control, stores the result in the settings and refills the list. The
 * selectors are addressed by the pair of entity and selector indexes kept on each row, so the list
 * must be refilled after any change to the control.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BelnoRen.Proto;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Objects;
using PelvaVio.Client.DataModel.Templates;
using PelvaVio.Client.Import.Implementation;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
	/// <summary>
	/// Advanced folder mapping of an import source: the migration control's selectors (which
	/// source folder goes to which template folder), one line each. Edit opens
	/// BrowseTemplateFolders on the selected line; the changed control is kept in FolderMapping,
	/// which the caller saves.
	/// </summary>
	public class EditMigrationControlDlg : DialogBox
	{
		/// <summary>
		/// The same settings object is handed back through FolderMapping, so the changed control
		/// reaches the caller through it.
		/// </summary>
		private readonly MigrationSettings _settings;
		private readonly PerformImport _import;
		private readonly ListView _selectors;
		private readonly Button _edit;

		public EditMigrationControlDlg(MigrationSettings settings, PerformImport import)
			: base(DialogHeaderStyle.Small, DialogFooterStyle.OkCancel)
		{
			_settings = settings;
			_import = import;

			SuspendLayout();
			HeaderImage = ClientArtwork.bacth_process_48;
			TitleText = Text = "Advanced Folder Mapping";
			SubTitleText = "Choose the template folder each source folder is imported into.";

			_selectors = new ListView
			{
				Dock = DockStyle.Fill,
				View = View.Details,
				FullRowSelect = true,
				HideSelection = false,
				MultiSelect = false
			};
			_selectors.Columns.Add("Source folder", 180);
			_selectors.Columns.Add("Matches", 150);
			_selectors.Columns.Add("Template folder", 180);
			// The handler refers to _edit, which is assigned further down; it only runs once a row
			// is selected, and by then _edit exists.
			_selectors.SelectedIndexChanged += (s, e) => _edit.Enabled = _selectors.SelectedItems.Count == 1;
			_selectors.DoubleClick += EditSelected;

			_edit = new Button { Text = "Edit...", Size = new Size(75, 23), Location = new Point(12, 13), Anchor = AnchorStyles.Left, Enabled = false };
			_edit.Click += EditSelected;
			DialogButtonPanel.Controls.Add(_edit);

			DialogBody.Controls.Add(_selectors);
			ClientSize = new Size(560, 380);
			MinimumSize = new Size(480, 320);
			ResumeLayout(false);

			// The list is filled only after all controls are built and laid out.
			FillList();
		}

		/// <summary>The settings holding the edited migration control.</summary>
		public MigrationSettings FolderMapping
		{
			get { return _settings; }
		}

		private void FillList()
		{
			_selectors.Items.Clear();
			MigrationControl control = _settings.MigrationControl;
			// Without a migration control the list stays empty and Edit stays disabled.
			if (control == null)
				return;

			for (int e = 0; e < control.EntitiesCount; e++)
			{
				MigrationEntity entity = control.GetEntities(e);
				for (int s = 0; s < entity.SelectorsCount; s++)
				{
					MigrationSelector selector = entity.GetSelectors(s);
					// The Tag keeps the row's position in the control as {entity, selector}; for
					// example, the second selector of the first entity gets {0, 1}.
					var item = new ListViewItem(new[] { selector.DisplayName, selector.Expression, selector.MatchTo }) { Tag = new[] { e, s } };
					_selectors.Items.Add(item);
				}
			}
		}

		private void EditSelected(object sender, EventArgs args)
		{
			if (_selectors.SelectedItems.Count != 1)
				return;

			// Only rows added by FillList reach this point, so the Tag always holds the two
			// indexes.
			var index = (int[])_selectors.SelectedItems[0].Tag;
			MigrationControl control = _settings.MigrationControl;
			MigrationEntity entity = control.GetEntities(index[0]);
			// The builder is what BrowseTemplateFolders works on; when the dialog is cancelled the
			// builder is dropped and the control is left unchanged.
			MigrationSelector.Builder builder = entity.GetSelectors(index[1]).ToBuilder();

			// Only the templates that apply to this entity's kind are offered.
			ITemplateInfo[] templates = _import.GetTemplateList().GetTemplatesFor(entity.AppliesTo).ToArray();
			using (var browse = new BrowseTemplateFolders(templates, builder))
			{
				if (browse.ShowDialog(this) != DialogResult.OK)
					return;
			}

			// The control is immutable: the changed selector goes into a rebuilt entity and control.
			MigrationEntity changed = entity.ToBuilder().SetSelectors(index[1], builder.Build()).Build();
			// Replacing MigrationControl keeps the settings current, and FillList redraws the rows
			// from the new control.
			_settings.MigrationControl = control.ToBuilder().SetEntities(index[0], changed).Build();
			FillList();
		}
	}
}
