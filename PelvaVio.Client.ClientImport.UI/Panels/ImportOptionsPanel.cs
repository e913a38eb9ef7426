/*
 * Lets the user edit an ImportDefinition's DMS data folder, its password-protected flag, and an
 * optional offline migration folder and password. The constructor copies the definition into the
 * controls. Each edit handler re-runs CanSaveChanges to enable or disable the supplied accept
 * button. SaveChanges writes the values back into that same definition. Passwords can be generated
 * by GeneratePassword, and folder mappings are edited in a separate dialog.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.Dialogs;
using PelvaVio.Client.Import.Implementation;

namespace PelvaVio.Client.ClientImport.UI.Panels
{
	public partial class ImportOptionsPanel : UserControl
	{
		private readonly ImportDefinition _definition;
		private readonly PerformImport _import;

		public ImportOptionsPanel()
		{
			InitializeComponent();
		}

		public ImportOptionsPanel(PerformImport import, Button acceptButton, ImportDefinition definition) : this()
		{
			// Assigned first because setting the checkbox and password boxes below raises their
			// change handlers, which write AcceptButton.Enabled.
			AcceptButton = acceptButton;
			_definition = definition;
			_import = import;

			_dmsFolder.Text = _definition.DataFolder ?? string.Empty;
			_includePasswordProtected.Checked = _definition.IncludePasswordProtected;
			_offlineMode.Checked = _definition.IsOfflineImport;

			// Offline controls are editable only while offline mode is checked, and the stored
			// offline folder and password are loaded only for an offline definition.
			_offlinePanel1.Enabled = _offlinePanel2.Enabled = _offlineMode.Checked;
			if (_definition.IsOfflineImport)
			{
				_targetFolder.Text = _definition.OfflineLocation;
				_password1.Text = _password2.Text = _definition.OfflinePassword;
			}

			acceptButton.Enabled = CanSaveChanges();
		}

		public Button AcceptButton { get; set; }

		public bool CanSaveChanges()
		{
			// The DMS folder must exist and hold a DATA01A.dat file, in either mode.
			if (!System.IO.Directory.Exists(_dmsFolder.Text) || !System.IO.File.Exists(System.IO.Path.Combine(_dmsFolder.Text, "DATA01A.dat")))
			{
				return false;
			}
			if (_offlineMode.Checked)
			{
				// Offline mode also needs an existing destination folder and a non-empty password
				// typed identically in both boxes.
				if (string.IsNullOrEmpty(_targetFolder.Text) || !System.IO.Directory.Exists(_targetFolder.Text) || string.IsNullOrEmpty(_password1.Text) || _password1.Text != _password2.Text)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns null and leaves the definition untouched when validation fails; otherwise
		/// updates and returns the instance given to the constructor.
		/// </summary>
		public ImportDefinition SaveChanges()
		{
			if (!CanSaveChanges())
			{
				return null;
			}

			_definition.DataFolder = _dmsFolder.Text;
			_definition.IncludePasswordProtected = _includePasswordProtected.Checked;
			if (_offlineMode.Checked)
			{
				_definition.SetOfflineStore(_targetFolder.Text, _password1.Text);
			}
			else
			{
				_definition.IsOfflineImport = false;
			}

			return _definition;
		}

		private void OfflineModeChecked(object sender, EventArgs e)
		{
			_offlinePanel1.Enabled = _offlinePanel2.Enabled = _offlineMode.Checked;

			AcceptButton.Enabled = CanSaveChanges();
		}

		private void PickDmsFolderClick(object sender, EventArgs e)
		{
			try
			{
				folderBrowser.SelectedPath = _dmsFolder.Text;
				if (folderBrowser.ShowDialog(this) == DialogResult.OK)
				{
					_dmsFolder.Text = folderBrowser.SelectedPath;
				}

				AcceptButton.Enabled = CanSaveChanges();
			}
			catch
			{
			}
		}

		private void PickOfflineFolderClick(object sender, EventArgs e)
		{
			try
			{
				folderBrowser.SelectedPath = _targetFolder.Text;
				if (folderBrowser.ShowDialog(this) == DialogResult.OK)
				{
					_targetFolder.Text = folderBrowser.SelectedPath;
				}

				AcceptButton.Enabled = CanSaveChanges();
			}
			catch
			{
			}
		}

		private void PasswordTextChanged(object sender, EventArgs e)
		{
			AcceptButton.Enabled = CanSaveChanges();
		}

		private void GeneratePasswordClick(object sender, EventArgs e)
		{
			try
			{
				// Length is 22 to 31, since Next(10) gives 0 to 9; complexity 3 means lowercase,
				// uppercase and digits.
				string password = GeneratePassword(22 + new Random().Next(10), 3).Trim();

				// Clearing the mask shows the generated text in the first box, while the confirm
				// box stays masked.
				_password1.PasswordChar = '\0';
				_password1.Text = password;
				_password2.Text = password;

				AcceptButton.Enabled = CanSaveChanges();
			}
			catch
			{}
		}

		public static string GeneratePassword(int length, int complexity)
		{
			RNGCryptoServiceProvider random = new RNGCryptoServiceProvider();

			char[][] charsets =
				{
					"abcdefghijklmnopqrstuvwxyz".ToCharArray(),
					"ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray(),
					"0123456789".ToCharArray(),
					" !\"#$%&'()*+,./:;<>?@[\\]^_{|}~".ToCharArray()
				};

			// Complexity is clamped to 1..4, and length must be at least that so each chosen
			// charset can appear; for example, complexity 9 becomes 4, and a length of 3 then
			// throws.
			complexity = Math.Max(1, Math.Min(charsets.Length, complexity));
			if (length < complexity)
			{
				throw new ArgumentOutOfRangeException("length");
			}

			char[] all = charsets.Take(complexity).SelectMany(c => c).ToArray();
			byte[] bytes = new byte[all.Length];

			// Shuffles the pool by swapping each position with one picked by a random byte modulo
			// the pool size; with complexity 3 the pool holds 62 characters.
			random.GetBytes(bytes);
			for (int i = 0; i < all.Length; i++)
			{
				// simple swap
				char c = all[i];
				all[i] = all[bytes[i] % all.Length];
				all[bytes[i] % all.Length] = c;
			}

			// Resizing gives one random byte per output character.
			Array.Resize(ref bytes, length);

			char[] result = new char[length];
			while (true)
			{
				// Draws whole candidates until the first and last characters are not whitespace
				// (the space in the symbol set) and every chosen charset occurs at least once.
				random.GetBytes(bytes);
				for (int i = 0; i < length; i++)
				{
					result[i] = all[bytes[i] % all.Length];
				}
				if (!char.IsWhiteSpace(result[0]) && !char.IsWhiteSpace(result[(length - 1) % length]))
				{
					string testResult = new string(result);
					if (charsets.Take(complexity).Count(c => testResult.IndexOfAny(c) < 0) == 0) break;
				}
			}

			return new string(result);
		}

		private void ShowAdvancedFolderMapping(object sender, EventArgs e)
		{
			PelvaVio.Client.DataModel.Navigation.AccountNode account = _import.FirmEntity.Account;
			using (
				EditMigrationControlDlg dlg = new EditMigrationControlDlg(account.GetMigrationSettings(_import.Context.ImportType.Domain), _import)
				)
			{
				// Mapping changes are saved only when the dialog is confirmed and reports them
				// dirty.
				if (dlg.ShowDialog(this) == DialogResult.OK && dlg.FolderMapping.IsDirty())
				{
					dlg.FolderMapping.SaveChanges();
				}
			}

			AcceptButton.Enabled = CanSaveChanges();
		}
	}
}
