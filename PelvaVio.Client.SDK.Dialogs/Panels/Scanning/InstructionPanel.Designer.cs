#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.SDK.Dialogs.Controls;

#endregion

namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
    public class InstructionPanel : UserControl
    {
        public InstructionPanel(bool allowInbox)
        {
            InitializeComponent();
            BackgroundImage = ClientArtwork.dlg_instruction;
            BackgroundImageLayout = ImageLayout.Stretch;

            _headerLabel.Text = Resources.Instructions;
            _label.Text = Resources.InstructionInfo;
            if (allowInbox)
            {
                _label.Text += Resources.InstructionInfoInbox;
            }
        }

        #region Disposal

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            _headerLabel = new HeaderLabel();
            _label = new Label();
            SuspendLayout();
            //
            // _headerLabel
            //
            _headerLabel.BackColor = Color.Transparent;
            _headerLabel.Dock = DockStyle.Top;
            _headerLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel,
                                         ((byte) (0)));
            _headerLabel.ForeColor = Color.FromArgb(((int) (((byte) (51)))), ((int) (((byte) (51)))),
                                                    ((int) (((byte) (153)))));
            _headerLabel.Location = new Point(0, 0);
            _headerLabel.MaximumSize = new Size(99999, 24);
            _headerLabel.MinimumSize = new Size(5, 24);
            _headerLabel.Name = "_headerLabel";
            _headerLabel.Padding = new Padding(2);
            _headerLabel.Size = new Size(280, 24);
            _headerLabel.TabIndex = 0;
            _headerLabel.TextAlign = ContentAlignment.BottomLeft;
            //
            // _label
            //
            _label.BackColor = Color.Transparent;
            _label.Dock = DockStyle.Fill;
            _label.Location = new Point(0, 24);
            _label.Name = "_label";
            _label.Padding = new Padding(10);
            _label.Size = new Size(280, 320);
            _label.TabIndex = 1;
            //
            // InstructionPanel
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_label);
            Controls.Add(_headerLabel);
            Name = "InstructionPanel";
            Size = new Size(280, 344);
            ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private HeaderLabel _headerLabel;
        private Label _label;
    }
}
