/*
 * Shows a large grey label docked to the left of its container, with a tooltip whose text is read
 * and written through LabelToolTip. The constructor fixes font, height and alignment through base.
 * New members with empty setters ignore later changes made through a ViewLinkLabel reference.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PelvaVio.Client.Common.UI.Controls {
    public class ViewLinkLabel : FancyLabel
    {
        ToolTip _toolTip;
        System.ComponentModel.IContainer components;

        public ViewLinkLabel() {
            // This must run first, since it creates the ToolTip that LabelToolTip uses.
            InitializeComponent();

            base.Font = new Font(base.Font.FontFamily, 20F, FontStyle.Regular, GraphicsUnit.Pixel);

            base.AutoSize = true;
            base.Height = 28;
            base.MinimumSize = new Size(5, this.Height);
            // With AutoSize on and equal minimum and maximum heights, the width follows the text
            // while the height stays at 28.
            base.MaximumSize = new Size(99999, this.Height);
            base.TextAlign = ContentAlignment.BottomLeft;

            this.Padding = new Padding(2);

            base.ForeColor = Color.FromArgb(146, 144, 144);

            this.Dock = DockStyle.Left;
        }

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

        public string LabelToolTip
        {
            get {
                return _toolTip.GetToolTip(this);
            }
            set {
                _toolTip.SetToolTip(this, value);
            }
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this._toolTip = new ToolTip(components);
            this.SuspendLayout();

            this.Name = "ViewLinkLabel";
            this.ResumeLayout(false);
        }
    }
}
