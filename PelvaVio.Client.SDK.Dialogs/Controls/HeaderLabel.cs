/*
 * Label fixed as a section header, with a 14-pixel font, a 24-pixel height held by equal minimum
 * and maximum heights, bottom-left text and a set colour.
 */
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Controls;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
	public class HeaderLabel : FancyLabel
	{
		public HeaderLabel()
		{
            base.Font = new Font(base.Font.FontFamily, 14f, FontStyle.Regular, GraphicsUnit.Pixel);
			base.AutoSize = false;
			base.Height = 24;
			base.MinimumSize = new Size(5, this.Height);
			base.MaximumSize = new Size(99999, this.Height);
			base.TextAlign = ContentAlignment.BottomLeft;
			this.Padding = new Padding(2);
			base.ForeColor = Color.FromArgb(51, 51, 153);
		}

		/// <summary>
		/// These new members hide the base ones, so assignments made through a HeaderLabel
		/// reference are dropped; code that holds a base-class reference can still change them.
		/// </summary>
		public new Font Font
		{
			get { return base.Font; }
			set { /* Ignore */ }
		}

		public new bool AutoSize
		{
			get { return base.AutoSize; }
			set { /* Ignore */ }
		}

		public new int Height
		{
			get { return base.Height; }
			set { /* Ignore */ }
		}

        public new Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { /* Ignore */ }
        }

        public new Size MaximumSize
        {
            get { return base.MaximumSize; }
            set { /* Ignore */ }
        }

		public new ContentAlignment TextAlign
		{
			get { return base.TextAlign; }
			set { /* Ignore */ }
		}
	}
}
