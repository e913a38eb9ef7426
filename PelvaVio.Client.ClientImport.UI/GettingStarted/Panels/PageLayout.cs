using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Controls;
using PelvaVio.Client.ClientImport.UI.GettingStarted.Dialogs;

namespace PelvaVio.Client.ClientImport.UI.GettingStarted.Panels
{
	/// <summary>
	/// The page frame the Getting Started pages written in code share with the designed ones: a
	/// bold title and a description on top, the content below. A description may end in the title of
	/// a tip, which is then the link that shows the tip (BelnoRenTipDlg).
	/// </summary>
	internal static class PageLayout
	{
		public static Panel Build(UserControl page, string title, string description, string tipTitle = null, string tipText = null)
		{
			page.SuspendLayout();
			page.BackColor = Color.White;
			page.Size = new Size(709, 370);
			page.Padding = new Padding(5);

			var content = new Panel { Dock = DockStyle.Fill, Padding = new Padding(0, 10, 0, 0) };
			var descriptionLabel = new SmoothLinkLabel
			{
				Dock = DockStyle.Top,
				Height = 40,
				Text = tipTitle == null ? description : description + " " + tipTitle,
				LinkArea = new LinkArea(0, 0),
				Font = new Font("Tahoma", 8.25F),
				ForeColor = Color.DimGray,
				Padding = new Padding(3, 0, 3, 0)
			};
			if (tipTitle != null)
			{
				descriptionLabel.LinkArea = new LinkArea(description.Length + 1, tipTitle.Length);
				descriptionLabel.LinkClicked += (sender, e) =>
				{
					descriptionLabel.LinkVisited = true;
					using (var tip = new BelnoRenTipDlg(tipTitle, tipText))
					{
						tip.ShowDialog(page);
					}
				};
			}
			var titleLabel = new Label
			{
				Dock = DockStyle.Top,
				Height = 26,
				Text = title,
				Font = new Font("Tahoma", 12F, FontStyle.Bold),
				ForeColor = Color.FromArgb(0, 70, 140)
			};
			page.Controls.Add(content);
			page.Controls.Add(descriptionLabel);
			page.Controls.Add(titleLabel);
			page.ResumeLayout(false);
			return content;
		}

		public static GroupBox Group(string text, DockStyle dock)
		{
			return new GroupBox { Text = text, Dock = dock, Padding = new Padding(6), Width = 340 };
		}
	}
}
