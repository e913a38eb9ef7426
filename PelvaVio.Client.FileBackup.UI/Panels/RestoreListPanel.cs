/*
 * A control for choosing what to restore. It shows the items of the task's backup info, the chosen
 * item's backup images newest first, and a destination folder text box. Selecting an item reloads
 * the images and resets the destination from the item's location. Both that and a change of image
 * raise SelectedItemChanged, and listeners then read SelectedItem, SelectedImage and Destination.
 * The parameterless constructor only builds the controls; RefreshItems and the refresh link need
 * the context passed to the other constructor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.FileBackup.UI.Panels
{
	/// <summary>
	/// Restore choices: the item to restore, one of its backup images and the destination folder
	/// (by default the folder the item lives in). SelectedItemChanged is raised whenever the item or
	/// the image changes.
	/// </summary>
	public class RestoreListPanel : UserControl
	{
		/// <summary>
		/// Null when the panel is built with the parameterless constructor.
		/// </summary>
		private readonly FileRestoreTask _context;
		private ListView _list;
		private ColumnHeader _hdrName;
		private ColumnHeader _hdrLast;
		private Label _imageLbl;
		private ComboBox _images;
		private Label _destinationLbl;
		private TextBox _destination;
		private Button _browse;
		private LinkLabel _refresh;

		public event EventHandler SelectedItemChanged;

		public RestoreListPanel()
		{
			InitializeComponent();
		}

		public RestoreListPanel(FileRestoreTask context)
			: this()
		{
			_context = context;
			// Relabels the name column with the backup's item type.
			_hdrName.Text = context.BackupInfo.ItemType;
		}

		public IBackupItem SelectedItem
		{
			// RefreshItems puts each IBackupItem in its row's Tag, and MultiSelect is off, so the
			// first selected row is the only one.
			get { return _list.SelectedItems.Count == 0 ? null : (IBackupItem)_list.SelectedItems[0].Tag; }
		}

		public IBackupImage SelectedImage
		{
			get
			{
				ImageEntry entry = _images.SelectedItem as ImageEntry;
				return entry == null ? null : entry.Image;
			}
		}

		public string Destination
		{
			// The user may type freely, so this need not name an existing folder.
			get { return _destination.Text.Trim(); }
		}

		/// <summary>
		/// Lists every item of the backup info with its last backup; the first item is selected.
		/// </summary>
		public void RefreshItems()
		{
			Cursor cursor = Cursor;
			Cursor = Cursors.WaitCursor;
			try
			{
				_list.Items.Clear();
				foreach (IBackupItem item in _context.BackupInfo.BackupItems)
				{
					ListViewItem lvi = new ListViewItem(new string[] { item.ItemName, TextUtils.LastBackupTimeAsString(item) });
					lvi.Tag = item;
					_list.Items.Add(lvi);
				}
				// Selecting the first row raises _list_SelectedIndexChanged, which loads that
				// row's images. With no rows, LoadImages(null) is called directly so the images
				// and destination are cleared and listeners still hear of the change.
				if (_list.Items.Count > 0)
					_list.Items[0].Selected = true;
				else
					LoadImages(null);
			}
			finally
			{
				Cursor = cursor;
			}
		}

		private void LoadImages(IBackupItem item)
		{
			_images.Items.Clear();
			_destination.Text = string.Empty;
			if (item != null)
			{
				List<ImageEntry> entries = new List<ImageEntry>();
				foreach (IBackupImage image in item.BackupImages)
					entries.Add(new ImageEntry(image));
				// Newest backup first.
				entries.Sort(delegate(ImageEntry a, ImageEntry b) { return b.Image.BackupTime.CompareTo(a.Image.BackupTime); });
				_images.Items.AddRange(entries.ToArray());
				// Selecting index 0 raises _images_SelectedIndexChanged, so listeners get
				// SelectedItemChanged once here and once more at the end of this method.
				if (_images.Items.Count > 0)
					_images.SelectedIndex = 0;

				string location = item.Location ?? string.Empty;
				// An existing file restores into its folder; any other location is kept as is. For
				// example, an existing C:\Data\book.xls gives C:\Data, while a folder path or a
				// file that no longer exists stays whole.
				_destination.Text = File.Exists(location) ? Path.GetDirectoryName(location) : location;
			}
			OnSelectedItemChanged();
		}

		private void OnSelectedItemChanged()
		{
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, EventArgs.Empty);
		}

		private void _list_SelectedIndexChanged(object sender, EventArgs e)
		{
			// When the selection becomes empty, SelectedItem is null and LoadImages clears the
			// images and destination.
			LoadImages(SelectedItem);
		}

		private void _images_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnSelectedItemChanged();
		}

		private void _browse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog dlg = new FolderBrowserDialog())
			{
				dlg.ShowNewFolderButton = true;
				// Starts the dialog at the current destination only when that folder exists.
				if (Directory.Exists(Destination))
					dlg.SelectedPath = Destination;
				if (dlg.ShowDialog(this) == DialogResult.OK)
					_destination.Text = dlg.SelectedPath;
			}
		}

		private void _refresh_Click(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// Errors from refreshing or relisting go to the shared error handler, and the list
				// keeps whatever state it had reached.
				_context.BackupInfo.Refresh();
				RefreshItems();
			}
			catch (Exception ex)
			{
				PelvaVio.Core.ExceptionHandling.Instance.OnError(ex);
			}
		}

		private void _list_Resize(object sender, EventArgs e)
		{
			// The name column fills what the 180-pixel last-backup column leaves, less 20. For
			// example, a 461-pixel list gives a 261-pixel name column.
			_hdrName.Width = _list.Width - _hdrLast.Width - 20;
		}

		/// <summary>A backup image as shown in the image list: its name and when it was taken.</summary>
		private class ImageEntry
		{
			public readonly IBackupImage Image;

			public ImageEntry(IBackupImage image)
			{
				Image = image;
			}

			/// <summary>
			/// This text is what the combo box shows: the image name and its backup time in the
			/// short "g" date and time format.
			/// </summary>
			public override string ToString()
			{
				return string.Format("{0} ({1:g})", Image.Name, Image.BackupTime);
			}
		}

		private void InitializeComponent()
		{
			this._list = new ListView();
			this._hdrName = new ColumnHeader();
			this._hdrLast = new ColumnHeader();
			this._imageLbl = new Label();
			this._images = new ComboBox();
			this._destinationLbl = new Label();
			this._destination = new TextBox();
			this._browse = new Button();
			this._refresh = new LinkLabel();
			this.SuspendLayout();

			this._list.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._list.BorderStyle = BorderStyle.FixedSingle;
			this._list.Columns.AddRange(new ColumnHeader[] { this._hdrName, this._hdrLast });
			this._list.FullRowSelect = true;
			this._list.HideSelection = false;
			this._list.Location = new Point(12, 12);
			this._list.MultiSelect = false;
			this._list.Name = "_list";
			this._list.Size = new Size(461, 90);
			this._list.TabIndex = 0;
			this._list.View = View.Details;
			this._list.SelectedIndexChanged += new EventHandler(_list_SelectedIndexChanged);
			this._list.Resize += new EventHandler(_list_Resize);
			this._hdrName.Text = "Name";
			this._hdrLast.Text = "Last backup";
			this._hdrLast.Width = 180;

			this._refresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._refresh.AutoSize = true;
			this._refresh.Location = new Point(428, 104);
			this._refresh.Name = "_refresh";
			this._refresh.TabIndex = 1;
			this._refresh.TabStop = true;
			this._refresh.Text = "Refresh";
			this._refresh.LinkClicked += new LinkLabelLinkClickedEventHandler(_refresh_Click);

			this._imageLbl.AutoSize = true;
			this._imageLbl.Location = new Point(12, 112);
			this._imageLbl.Name = "_imageLbl";
			this._imageLbl.Text = "Restore from backup:";
			this._images.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._images.DropDownStyle = ComboBoxStyle.DropDownList;
			this._images.Location = new Point(12, 128);
			this._images.Name = "_images";
			this._images.Size = new Size(461, 21);
			this._images.TabIndex = 2;
			this._images.SelectedIndexChanged += new EventHandler(_images_SelectedIndexChanged);

			this._destinationLbl.AutoSize = true;
			this._destinationLbl.Location = new Point(12, 156);
			this._destinationLbl.Name = "_destinationLbl";
			this._destinationLbl.Text = "Restore to folder:";
			this._destination.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this._destination.Location = new Point(12, 172);
			this._destination.Name = "_destination";
			this._destination.Size = new Size(380, 20);
			this._destination.TabIndex = 3;
			this._browse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this._browse.Location = new Point(398, 170);
			this._browse.Name = "_browse";
			this._browse.Size = new Size(75, 23);
			this._browse.TabIndex = 4;
			this._browse.Text = "Browse...";
			this._browse.Click += new EventHandler(_browse_Click);

			this.Controls.Add(this._list);
			this.Controls.Add(this._refresh);
			this.Controls.Add(this._imageLbl);
			this.Controls.Add(this._images);
			this.Controls.Add(this._destinationLbl);
			this.Controls.Add(this._destination);
			this.Controls.Add(this._browse);
			this.Name = "RestoreListPanel";
			this.Size = new Size(485, 200);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
