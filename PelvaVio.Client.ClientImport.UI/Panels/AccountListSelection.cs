/*
 * Hosts an account list box that callers fill through AccountsList, plus a hidden warning strip
 * for when no account qualifies.
 */
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI;

namespace PelvaVio.Client.ClientImport.UI.Panels
{
	public partial class AccountListSelection : UserControl
	{
		public AccountListSelection()
		{
			InitializeComponent();
		}

		public ListBox AccountsList
		{
			get { return _accounts; }
		}

		public void NoAccounts()
		{
			// The warning icon is loaded only when the strip is shown.
			_warn16.Image = ClientArtwork.warning_yellow_16;
			_noValidAccount.Visible = true;
		}
	}
}
