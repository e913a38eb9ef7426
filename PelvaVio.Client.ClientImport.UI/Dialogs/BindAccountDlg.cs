/*
 * Dialog that lists account names and lets the user pick one to link to, exposing the choice
 * through SelectedAccount. Loading waits until Shown: the form is disabled while a new AccountList
 * is built and its names fill the list box. Any exception goes to the shared error handler, and
 * the form is re-enabled either way. OK stays disabled until a name is selected, and a
 * double-click acts as pressing OK.
 */
using PelvaVio;
using PelvaVio.Client.ClientImport.UI.Panels;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DataModel.Navigation;
using PelvaVio.Client.Import.Implementation;
using PelvaVio.Core;

using System;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
  public partial class BindAccountDlg : DialogBox
  {
    private readonly AccountListSelection _accounts;

    public BindAccountDlg()
      :base(DialogHeaderStyle.Small, DialogFooterStyle.OkCancel)
    {
      InitializeComponent();

      HeaderImage = ClientArtwork.backup_48;
      TitleText = Text = "Account Association";
      SubTitleText = "Your firm id must be linked to a BelnoRen account.";

      // OK starts disabled, and the selection handler enables it only once the account list has
      // loaded and an item is selected.
      AcceptButton.Enabled = false;
      DialogBody.Controls.Add(_accounts = new AccountListSelection { Dock = System.Windows.Forms.DockStyle.Fill });
      _accounts.AccountsList.SelectedIndexChanged += AccountsList_SelectedIndexChanged;
      _accounts.AccountsList.DoubleClick += AccountsList_DoubleClick;

      Height = 400;
      Width = 500;

      TopMost = true;
    }

    public AccountNode SelectedAccount { get; private set; }
    
    private AccountList _all;

    private void AccountsList_DoubleClick(object sender, EventArgs e)
    {
      AcceptButton.PerformClick();
    }

    private void AccountsList_SelectedIndexChanged(object sender, EventArgs e)
    {
      if ((null != _all) && (_accounts.AccountsList.SelectedIndex >= 0))
      {
        AcceptButton.Enabled = true;
        // Looks up the account by the selected item's text, which comes from the same list's names
        // filled in Shown.
        SelectedAccount = _all[(string)_accounts.AccountsList.SelectedItem];
      }
      else
      {
        AcceptButton.Enabled = false;
      }
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      base.OnClosing(e);
    }

    protected override void Shown()
    {
      base.Shown();

      try
      {
        Enabled = false;
        Update();
        _all = new AccountList();
        _accounts.AccountsList.Items.Clear();
        _accounts.AccountsList.Items.AddRange(_all.NamesWithFeatureLacerteProseries);
        if (0 == _all.NamesWithFeatureLacerteProseries.Length) _accounts.NoAccounts();
      }
      catch (Exception ex)
      {
        ExceptionHandling.Instance.OnError(ex);
      }
      finally
      {
        Enabled = true;
        Update();
      }
    }
  }
}
