/*
 * Shows header text in a 14-pixel dark blue font at a fixed 24-pixel height, all set once in the
 * constructor through base.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PelvaVio.Client.Common.UI.Controls {
    public class HeaderLabel : FancyLabel {
        public HeaderLabel() {
            base.Font = new Font(base.Font.FontFamily, 14F, FontStyle.Regular, GraphicsUnit.Pixel);

            base.AutoSize = false;
            base.Height = 24;
            base.MinimumSize = new Size(5, this.Height);
            // Equal minimum and maximum heights pin the height at 24, while the width may range
            // from 5 to 99999.
            base.MaximumSize = new Size(99999, this.Height);
            base.TextAlign = ContentAlignment.BottomLeft;

            this.Padding = new Padding(2);

            base.ForeColor = Color.FromArgb(51, 51, 153);
        }

        /// <summary>
        /// These new members hide the base ones with empty setters, so assignments through a
        /// HeaderLabel reference are ignored; code holding a base-type reference still reaches the
        /// base setters.
        /// </summary>
        new public Font Font {
            get { return base.Font; }
            set { }
        }

        new public bool AutoSize {
            get { return base.AutoSize; }
            set { }
        }

        new public int Height {
            get { return base.Height; }
            set { }
        }

        new public Size MinimumSize {
            get { return base.MinimumSize; }
            set { }
        }

        new public Size MaximumSize {
            get { return base.MaximumSize; }
            set { }
        }

        new public ContentAlignment TextAlign {
            get { return base.TextAlign; }
            set { }
        }
    }
}
