/*
 * Panel that paints its own background and a border of up to four independently sized lines in one
 * colour. Setting BorderSizes also sets Padding, so docked children stay inside the border, and
 * every resize triggers a repaint of the whole client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.SDK.Dialogs.Controls
{
	public class GroupBox : Panel
	{
		public GroupBox()
		{
			this.Paint += new PaintEventHandler(GroupBox_Paint);
			this.SizeChanged += new EventHandler(GroupBox_SizeChanged);
			this.Padding = new Padding(1);
		}

		private void GroupBox_SizeChanged(object sender, EventArgs e)
		{
			// Repaint everything so border lines drawn at the old edges are replaced by ones at
			// the new edges.
			Invalidate();
		}

		private Color _borderColor = Color.Black;
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; }
		}

        private Padding _borderSizes = new Padding(1);
		public Padding BorderSizes
		{
			get { return _borderSizes; }
			set { _borderSizes = this.Padding = value; }
		}

		private void GroupBox_Paint(object sender, PaintEventArgs e)
		{
			Rectangle r = this.ClientRectangle;
			
            using (Brush brush = new SolidBrush(this.BackColor))
                e.Graphics.FillRectangle(brush, r);

			// Rectangle.Right and Bottom lie one pixel past the last visible pixel, and shrinking
			// by one puts them on it; for example, width 100 gives Right 99.
			r.Size = new Size(r.Width - 1, r.Height - 1);

			if (BorderSizes.Top > 0)
				using (Pen p = new Pen(this.BorderColor, BorderSizes.Top))
					e.Graphics.DrawLine(p, r.Left, r.Top, r.Right, r.Top);

			if (BorderSizes.Left > 0)
				using (Pen p = new Pen(this.BorderColor, BorderSizes.Left))
					e.Graphics.DrawLine(p, r.Left, r.Top, r.Left, r.Bottom);

			if (BorderSizes.Right > 0)
				using (Pen p = new Pen(this.BorderColor, BorderSizes.Right))
					e.Graphics.DrawLine(p, r.Right, r.Top, r.Right, r.Bottom);

			if (BorderSizes.Bottom > 0)
				using (Pen p = new Pen(this.BorderColor, BorderSizes.Bottom))
					e.Graphics.DrawLine(p, r.Left, r.Bottom, r.Right, r.Bottom);
		}

	}
}
