#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Interop.PelvaVio.Client.SDK;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.SDK.Dialogs.Controls;
using PelvaVio.Client.SDK.Dialogs.Utilities;

#endregion

namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
    public class InboxItemInfo : UserControl
    {
        public InboxItemInfo()
        {
            InitializeComponent();
            BackgroundImage = ClientArtwork.dlg_instruction;
            BackgroundImageLayout = ImageLayout.Stretch;
            
            _headerLabel.Text = Resources.FileInfoTitle;
        }

        public void Refresh(IContextDocument document)
        {
            string fileExtension;
            string fileTypeName;

            string name = document.Name;
            Icon icon = Utilities.Win32.GetFileInfo(name, out fileTypeName, out fileExtension);
            _picture.Image = icon.ToBitmap();
            _picture.Height = _picture.Padding.Vertical + _picture.Image.Height;

            _lblInfo.Text = Resources.InboxItemInfoFormat(document.Name, fileExtension);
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
            _lblInfo = new Label();
            _picture = new PictureBox();
            ((ISupportInitialize) (_picture)).BeginInit();
            SuspendLayout();
            //
            // _headerLabel
            //
            _headerLabel.BackColor = Color.Transparent;
            _headerLabel.Dock = DockStyle.Top;
            _headerLabel.Font = new Font("Microsoft Sans Serif", 14F, FontStyle.Regular, GraphicsUnit.Pixel,
                                         ((Byte) (0)));
            _headerLabel.ForeColor = Color.FromArgb(((Int32) (((Byte) (51)))), ((Int32) (((Byte) (51)))),
                                                    ((Int32) (((Byte) (153)))));
            _headerLabel.Location = new Point(0, 0);
            _headerLabel.MaximumSize = new Size(99999, 24);
            _headerLabel.MinimumSize = new Size(5, 24);
            _headerLabel.Name = "_headerLabel";
            _headerLabel.Padding = new Padding(2);
            _headerLabel.Size = new Size(280, 24);
            _headerLabel.TabIndex = 0;
            _headerLabel.TabStop = false;
            _headerLabel.TextAlign = ContentAlignment.BottomLeft;
            //
            // _lblName
            //
            _lblInfo.BackColor = Color.Transparent;
            _lblInfo.Location = new Point(0, 92);
            _lblInfo.Name = "_lblName";
            _lblInfo.Padding = new Padding(10, 0, 0, 0);
            _lblInfo.Size = new Size(260, 260);
            _lblInfo.TabIndex = 1;
            //
            // _picture
            //
            _picture.BackColor = Color.Transparent;
            _picture.Dock = DockStyle.Top;
            _picture.Location = new Point(0, 24);
            _picture.Name = "_picture";
            _picture.Padding = new Padding(10, 10, 10, 10);
            _picture.Size = new Size(280, 67);
            _picture.TabIndex = 5;
            _picture.TabStop = false;
            //
            // InboxItemInfo
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_picture);
            Controls.Add(_headerLabel);
            Controls.Add(_lblInfo);
            Name = "InboxItemInfo";
            Size = new Size(280, 355);
            ((ISupportInitialize) (_picture)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private IContainer components;
        private HeaderLabel _headerLabel;
        private Label _lblInfo;
        private PictureBox _picture;
    }
}
