/*
 * Draws a panel with a solid background and a separately sized border line on each side. Paint
 * fills the client area with BackColor and then draws a line for each side whose size is above
 * zero. A resize forces a full repaint so the lines follow the new edges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Controls
{
    public class GroupBox : Panel
    {
        private Color _borderColor = Color.Black;
        private Padding _borderSizes = new Padding(1);

        public GroupBox()
        {
            Paint += GroupBox_Paint;
            SizeChanged += GroupBox_SizeChanged;
            Padding = new Padding(1);
        }

        private void GroupBox_SizeChanged(object sender, EventArgs e)
        {
            // Without this, a resize repaints only the newly exposed area and leaves the old right
            // and bottom lines behind.
            Invalidate();
        }

        public Color BorderColor
        {
            get { return _borderColor; }
            set { _borderColor = value; }
        }

        public Padding BorderSizes
        {
            get { return _borderSizes; }
            // Padding follows the border width, so child controls are inset by the same amount as
            // the line on each side.
            set { _borderSizes = Padding = value; }
        }

        void GroupBox_Paint(object sender, PaintEventArgs e)
        {
            Rectangle oRect = ClientRectangle;

            using (Brush oBrush = new SolidBrush(BackColor))
            {
                e.Graphics.FillRectangle(oBrush, oRect);
            }

            // Right and Bottom are one past the last pixel, so shrinking by one keeps those lines
            // visible: a 100x50 client area gets them at x 99 and y 49.
            oRect.Size = new Size(oRect.Width - 1, oRect.Height - 1);

            if (BorderSizes.Top > 0)
            {
                using (Pen oPen = new Pen(BorderColor, BorderSizes.Top))
                {
                    e.Graphics.DrawLine(oPen,
                      oRect.Left, oRect.Top, oRect.Right, oRect.Top);
                }
            }

            if (BorderSizes.Left > 0)
            {
                using (Pen oPen = new Pen(BorderColor, BorderSizes.Left))
                {
                    e.Graphics.DrawLine(oPen,
                      oRect.Left, oRect.Top, oRect.Left, oRect.Bottom);
                }
            }

            if (BorderSizes.Right > 0)
            {
                using (Pen oPen = new Pen(BorderColor, BorderSizes.Right))
                {
                    e.Graphics.DrawLine(oPen,
                      oRect.Right, oRect.Top, oRect.Right, oRect.Bottom);
                }
            }

            if (BorderSizes.Bottom > 0)
            {
                using (Pen oPen = new Pen(BorderColor, BorderSizes.Bottom))
                {
                    e.Graphics.DrawLine(oPen,
                      oRect.Left, oRect.Bottom, oRect.Right, oRect.Bottom);
                }
            }
        }
    }
}
