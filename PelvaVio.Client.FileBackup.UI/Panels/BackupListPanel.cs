/*
 * Lists the task's backup items that can be backed up now as checkable rows, and puts the names of
 * the others in a "not ready" panel. The caller reads back the checked items, the backup name and
 * the keep flag. The context constructor formats the column and header templates with the item
 * type. Rows appear only after RefreshItems runs, and the refresh link re-queries the task's
 * BackupInfo before calling it. CheckedItemsChanged fires on every check toggle, and
 * BackupNameChanged fires after each validation of the name box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.FileBackup.UI.Panels
{
	public partial class BackupListPanel : UserControl
	{
		private FileBackupTask _context;
		private ErrorProvider _backupNameErrorProvider;

		/// <summary>
		/// Gets a value indicating whether the BackupName is Valid.
		/// </summary>
		/// <value><c>true</c> if valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get { return _isValid; }
		}
		/// <summary>
		/// Starts true, so IsValid reports valid before the name box has ever been validated.
		/// </summary>
		bool _isValid = true;

		public BackupListPanel()
		{
			InitializeComponent();
			CheckedItemsChanged += new EventHandler(BackupListPanel_CheckedItemsChanged);
			// Gives "Backup " followed by the current four-digit year, two-digit month and
			// two-digit day joined by underscores.
			string defaultBackupName = "Backup {0:yyyy}_{0:MM}_{0:dd}";
			_backupName.Text = string.Format(defaultBackupName, DateTime.Now);
			_backupName.Validating += new CancelEventHandler(_backupName_Validating);
			_backupNameErrorProvider = new ErrorProvider(this);
		}

		/// <summary>
		/// Validate the backup name for illegal characters
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _backupName_Validating(object sender, CancelEventArgs e)
		{
			FileSystemCompatibleName pattern = new FileSystemCompatibleName();
			// An empty name fails even if TryRule accepts it. e.Cancel is never set, so focus may
			// still leave the box, and callers must check IsValid.
			if (!pattern.TryRule(sender, _backupName.Text) || string.IsNullOrEmpty(_backupName.Text))
			{
				_backupNameErrorProvider.SetError(_backupName, "Invalid backup name");
				_isValid = false;
			}
			else
			{
				_backupNameErrorProvider.Clear();
				_isValid = true;
			}
			// Raised whether the name passed or failed, after _isValid has been updated.
			if (BackupNameChanged != null)
				BackupNameChanged(this, new EventArgs());
		}

		/// <summary>
		/// _context is assigned only here, and RefreshItems and the refresh link both read it.
		/// </summary>
		public BackupListPanel(FileBackupTask context)
			: this()
		{
			_context = context;
			_notReady.Font = new Font(_notReady.Font, FontStyle.Bold);
			string bin = _context.BackupInfo.ItemType;
			_hdrName.Text = string.Format(_hdrName.Text, bin);
			_headerLbl.Text = string.Format(_headerLbl.Text, bin);
			_notReadyPanel.Visible = false;
			_list_Resize(this, new EventArgs());
		}

		void BackupListPanel_CheckedItemsChanged(object sender, EventArgs e)
		{
		}

		void BackupListPanel_BackupNameChanged(object sender, EventArgs e)
		{
		}

		void _refresh_Click(object sender, EventArgs e)
		{
			lock (this)
			{
				try
				{
					_refresh.Enabled = false;
					// BackupInfo is refreshed first so that RefreshItems rebuilds the rows from
					// the newly queried items.
					_context.BackupInfo.Refresh();
					RefreshItems();
				}
				catch (Exception ex)
				{
					PelvaVio.Core.ExceptionHandling.Instance.OnError(ex);
				}
				finally
				{
					// Re-enabling is posted to the message queue, so it runs after this handler
					// returns.
					BeginInvoke(new MethodInvoker(EnableRefresh));
				}
			}
		}

		private void EnableRefresh()
		{
			_refresh.Enabled = true;
		}

		public void RefreshItems()
		{
			// The panel is disabled and shows a wait cursor while the rows are rebuilt. The
			// finally block restores both even if enumeration throws.
			Enabled = false;
			Cursor cursor = Cursor;
			Cursor = Cursors.WaitCursor;
			try
			{
				_list.Items.Clear();
				List<string> notReadytems = new List<string>();
				foreach (IBackupItem item in _context.BackupInfo.BackupItems)
				{
					if (item.CanBackupNow)
					{
						ListViewItem lvi = new ListViewItem(new string[] { item.ItemName, TextUtils.LastBackupTimeAsString(item) });
						// SelectItem, UncheckItem and CheckedItems find the item again through
						// Tag, matching by reference.
						lvi.Tag = item;
						_list.Items.Add(lvi);
					}
					else
					{
						notReadytems.Add(item.ItemName);
					}
				}
				// The panel appears only when at least one item is not ready, and those names are
				// listed one per line.
				_notReadyPanel.Visible = notReadytems.Count > 0;
				_notReady.Text = string.Join(Environment.NewLine, notReadytems.ToArray());
			}
			finally
			{
				Cursor = cursor;
				Enabled = true;
				Application.DoEvents();
				this.Update();
			}
		}

		/// <summary>
		/// Write-only. While a backup runs, the not-ready panel is hidden. Afterwards it reappears
		/// only if _notReady still holds names.
		/// </summary>
		public bool BackupInProgress
		{
			set
			{
				_refresh.Enabled = !value;
				if (_notReadyPanel.Visible)
				{
					if (value)
					{
						_notReadyPanel.Visible = false;
					}
				}
				else if (!value && _notReady.Text.Length > 0)
				{
					_notReadyPanel.Visible = true;
				}
			}
		}


		public void SelectItem(IBackupItem item)
		{
			// Every row tagged with this exact instance is selected. Because MultiSelect is off,
			// the last match ends up as the only selected row.
			foreach (ListViewItem lvi in _list.Items)
			{
				if (object.ReferenceEquals(lvi.Tag, item))
				{
					SelectItem(lvi);
				}
			}
		}

		public void SelectItem(ListViewItem lvi)
		{
			lvi.Selected = true;
			_list.EnsureVisible(lvi.Index);
			this.Update();
		}

		public void UncheckItem(IBackupItem item)
		{
			foreach (ListViewItem lvi in _list.Items)
			{
				if (object.ReferenceEquals(lvi.Tag, item))
				{
					lvi.Checked = false;
				}
			}
		}

		public IBackupItem[] CheckedItems
		{
			get
			{
				List<IBackupItem> checkedItems = new List<IBackupItem>();
				foreach (ListViewItem lvi in _list.Items)
				{
					if (lvi.Checked)
					{
						checkedItems.Add((IBackupItem)lvi.Tag);
					}
				}
				// Built fresh on each read, in the list's current row order, which is sorted
				// ascending by name.
				return checkedItems.ToArray();
			}
		}

		/// <summary>
		/// Gets the name of the backup.
		/// </summary>
		/// <value>The name of the backup.</value>
		public string BackupName
		{
			get { return _backupName.Text; }
		}

		/// <summary>
		/// Gets a value indicating whether [keep backups].
		/// </summary>
		/// <value><c>true</c> if [keep backups]; otherwise, <c>false</c>.</value>
		public bool KeepBackups
		{
			get { return _keepBackup.Checked; }
		}

		void _list_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// The constructor always subscribes a handler, so this event is never null here.
			CheckedItemsChanged(this, e);
		}

		void _list_Resize(object sender, EventArgs e)
		{
			// Fills the remaining width. For example, with a 431-wide list and a 204-wide date
			// column, the name column gets 431 − 204 − 20 = 207.
			_hdrName.Width = _list.Width - _hdrLast.Width - 20;
		}

		public event EventHandler CheckedItemsChanged;
		public event EventHandler BackupNameChanged;
	}
}
