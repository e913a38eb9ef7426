/*
 * Collects where and how the open company is added, then writes the choices back into the shared
 * context as the user edits. The constructor first seeds the controls from the context and builds
 * _vaults, a map from each displayed name to its vault. Only after that does it attach change
 * handlers. Every handler calls Apply, which reads the controls, looks the selected name up in
 * _vaults and updates the context and the Accept button. Apply runs once at the end of the
 * constructor, so Accept starts out matching the seeded values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.ContextManagement.Interfaces;

namespace PelvaVio.Client.Toolbar.UI
{
  /// <summary>
  /// Adds the open QuickBooks company to the vault: the user picks the vault, the name of the
  /// company's folder and the automatic backup schedule. The choices are written to the context's
  /// AppContext (left in edit; the caller applies the edit) and to its backup settings.
  /// </summary>
  internal class ProvisionCompany : DialogBox
  {
    private readonly ProvisonCompanyContext _context;
    /// <summary>
    /// With ordinal keys, names that differ only in case are separate entries and are not numbered.
    /// </summary>
    private readonly Dictionary<string, VaultInfo> _vaults = new Dictionary<string, VaultInfo>( StringComparer.Ordinal );

    private Label _companyLabel;
    private Label _company;
    private Label _vaultLabel;
    private ComboBox _vault;
    private Label _folderLabel;
    private TextBox _folder;
    private CheckBox _backupOn;
    private NumericUpDown _backupTimes;

    internal ProvisionCompany( ProvisonCompanyContext context )
      : base( DialogHeaderStyle.Default, DialogFooterStyle.AcceptCancel )
    {
      _context = context;
      HeaderImage = ClientArtwork.folder_add_48;
      TitleText = Resources.ProvisionCompanyTitleText;
      SubTitleText = Resources.ProvisionCompanySubtitleText;
      Text = Resources.ProvisionCompany;
      InitializeComponent();

      // The company name is read here, before Apply replaces AppContext.Name with the folder text.
      _company.Text = _context.AppContext.Name;
      _folder.Text = _context.AppContext.Name;
      _backupOn.Checked = _context.BackupOn;
      // The value is clamped to the 1 to 99 range set in InitializeComponent, so a stored 0 shows
      // as 1 and 150 shows as 99.
      _backupTimes.Value = Math.Max( _backupTimes.Minimum, Math.Min( _backupTimes.Maximum, _context.BackupTimes ) );
      _backupTimes.Enabled = _backupOn.Checked;

      // Equal vault names are numbered, so each entry names one vault.
      foreach ( VaultInfo vault in VaultInfoList.GetAdminReadOnlyList() )
      {
        int disambig = 0;
        string name = vault.Name;
        // For example, three vaults named "Main" become "Main", "Main (1)" and "Main (2)".
        while ( _vaults.ContainsKey( name ) )
          name = string.Format( "{0} ({1})", vault.Name, ++disambig );
        _vaults.Add( name, vault );
      }
      List<string> names = new List<string>( _vaults.Keys );
      names.Sort();
      _vault.Items.AddRange( names.ToArray() );
      // A single vault is preselected and locked. With several, none is preselected, so Accept
      // stays disabled until one is picked.
      _vault.Enabled = names.Count > 1;
      _vault.SelectedIndex = names.Count == 1 ? 0 : -1;

      // Without a vault the company can't be added: a warning is shown and only Cancel is left.
      if ( names.Count == 0 )
      {
        BannerWarning warning = new BannerWarning();
        warning.Text = Resources.NoCompany;
        warning.Description = Resources.NoCompanyDesc;
        warning.Dock = DockStyle.Top;
        DialogBody.Controls.Add( warning );
        DialogBody.Enabled = false;
      }

      // The handlers are attached after seeding, so the assignments above do not trigger Apply.
      _vault.SelectedIndexChanged += delegate { Apply(); };
      _folder.TextChanged += delegate { Apply(); };
      _backupOn.CheckedChanged += delegate { _backupTimes.Enabled = _backupOn.Checked; Apply(); };
      _backupTimes.ValueChanged += delegate { Apply(); };
      Apply();
    }

    /// <summary>
    /// Copies the entries into the context; Accept is enabled while they make a valid company folder.
    /// </summary>
    private void Apply()
    {
      VaultInfo vault = null;
      bool hasVault = _vault.SelectedItem != null && _vaults.TryGetValue( (string) _vault.SelectedItem, out vault );
      if ( hasVault )
      {
        // With no selection, ParentId keeps its earlier value.
        _context.AppContext.ParentId = vault.Id;
      }
      _context.AppContext.Name = _folder.Text;
      _context.BackupOn = _backupOn.Checked;
      _context.BackupTimes = (int) _backupTimes.Value;
      AcceptButton.Enabled = hasVault && _context.AppContext.IsValid;
    }

    protected override string SpecificHelpTopic
    {
      get { return Resources.AddCompanyHelpTopic; }
    }

    /// <summary>
    /// This must run before the constructor touches any control field.
    /// </summary>
    private void InitializeComponent()
    {
      _companyLabel = new Label { AutoSize = true, Location = new Point( 30, 20 ), Text = Resources.QuickBooksCompany };
      _company = new Label { AutoSize = true, Location = new Point( 170, 20 ), UseMnemonic = false };
      _vaultLabel = new Label { AutoSize = true, Location = new Point( 30, 56 ), Text = "Add to vault:" };
      _vault = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point( 170, 52 ), Size = new Size( 220, 21 ), TabIndex = 1,
                              Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
      _folderLabel = new Label { AutoSize = true, Location = new Point( 30, 92 ), Text = "Folder name:" };
      _folder = new TextBox { Location = new Point( 170, 88 ), Size = new Size( 220, 20 ), MaxLength = 45, TabIndex = 2,
                              Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
      _backupOn = new CheckBox { AutoSize = true, Location = new Point( 33, 128 ), Text = Resources.AutomaticBackupSettings, TabIndex = 3 };
      _backupTimes = new NumericUpDown { Location = new Point( 170, 156 ), Size = new Size( 60, 20 ), Minimum = 1, Maximum = 99, TabIndex = 4 };
      Label every = new Label { AutoSize = true, Location = new Point( 48, 158 ), Text = "Every N closes:" };

      DialogBody.SuspendLayout();
      DialogBody.Controls.AddRange( new Control[] { _companyLabel, _company, _vaultLabel, _vault, _folderLabel, _folder, _backupOn, every, _backupTimes } );
      DialogBody.Size = new Size( 420, 200 );
      DialogBody.ResumeLayout( false );
      ClientSize = new Size( 420, 320 );
      MinimumSize = new Size( 420, 340 );
      Name = "ProvisionCompany";
    }
  }
}
