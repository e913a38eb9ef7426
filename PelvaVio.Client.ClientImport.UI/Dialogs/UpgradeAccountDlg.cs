using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Dialogs;

namespace PelvaVio.Client.ClientImport.UI.Dialogs
{
	/// <summary>
	/// Shown when the server refused an import because the account's trial limit is reached: OK
	/// (Upgrade) lets the caller open the purchase page, Cancel keeps the account as it is.
	/// </summary>
	public class UpgradeAccountDlg : DialogBox
	{
		private readonly Label _message;

		public UpgradeAccountDlg()
			: base(DialogHeaderStyle.Small, DialogFooterStyle.OkCancel)
		{
			SuspendLayout();
			HeaderImage = ClientArtwork.warning_16;
			TitleText = Text = "Upgrade Your Account";
			SubTitleText = "Your trial account has reached its import limit.";

			_message = new Label
			{
				Dock = DockStyle.Fill,
				Padding = new Padding(12),
				Text = "Your trial account can import only a limited number of clients, and that limit has been reached. " +
					"The clients imported so far are kept.\r\n\r\nUpgrade your account to import the rest of your clients."
			};
			DialogBody.Controls.Add(_message);

			AcceptButton.Text = "Upgrade";
			AcceptButton.DialogResult = DialogResult.OK;
			ClientSize = new Size(420, 230);
			MinimumSize = new Size(380, 220);
			ResumeLayout(false);
		}
	}
}
