/*
 * Builds a fixed-size modal tip window: a BelnoRenTipBox with the given title and text sits above
 * a 40-pixel footer whose Close button also answers Esc.
 */
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs
{
	/// <summary>
	/// A small window showing one tip of the Getting Started wizard (BelnoRenTipBox) with a Close
	/// button.
	/// </summary>
	public class BelnoRenTipDlg : Form
	{
		public BelnoRenTipDlg(string title, string text)
		{
			SuspendLayout();
			Text = title;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(360, 220);

			var close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Size = new Size(75, 23) };
			var footer = new Panel { Dock = DockStyle.Bottom, Height = 40 };
			// Placing the button at 360 - 87 leaves the 75-pixel button 12 pixels from the right
			// edge.
			close.Location = new Point(ClientSize.Width - 87, 9);
			close.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
			footer.Controls.Add(close);

			// The Fill box is added before the footer, so it is docked after it and takes the
			// space above.
			Controls.Add(new BelnoRenTipBox(title, text) { Dock = DockStyle.Fill });
			Controls.Add(footer);
			CancelButton = close;
			ResumeLayout(false);
		}
	}
}
