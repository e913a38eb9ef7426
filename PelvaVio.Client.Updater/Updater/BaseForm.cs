using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Dialogs;

namespace PelvaVio.Client.Updater
{
    /// <summary>
    /// The updater's dialog frame: a white header (title, subtitle, image) unless the header style is
    /// None or Supress, the body (DialogBody) and a footer with the Close button when the footer style
    /// has Close. Unlike the client's DialogBox it needs no loaded services: the updater runs alone.
    /// </summary>
    public class BaseForm : Form
    {
        private readonly Panel _header;
        private readonly Label _title;
        private readonly Label _subTitle;
        private readonly PictureBox _image;
        private readonly Panel _body;
        private readonly Panel _footer;
        private readonly Button _close;

        public BaseForm(DialogHeaderStyle headerStyle, DialogFooterStyle footerStyle)
        {
            SuspendLayout();
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = MaximizeBox = false;

            _body = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10) };

            _header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
            _header.Visible = headerStyle != DialogHeaderStyle.None && headerStyle != DialogHeaderStyle.Supress;
            _image = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };
            _title = new Label { Location = new Point(12, 8), Size = new Size(400, 20), UseMnemonic = false, Font = new Font("Tahoma", 10F, FontStyle.Bold) };
            _subTitle = new Label { Location = new Point(24, 30), Size = new Size(388, 30), UseMnemonic = false };
            _header.Controls.Add(_title);
            _header.Controls.Add(_subTitle);
            _header.Controls.Add(_image);

            _footer = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            _footer.Visible = footerStyle != DialogFooterStyle.None;
            if ((footerStyle & DialogFooterStyle.Close) != 0)
            {
                _close = new Button { Text = Resources.CloseBtn, Size = new Size(75, 23), DialogResult = DialogResult.Cancel, UseVisualStyleBackColor = true };
                _close.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                _close.Location = new Point(_footer.Width - 87, 9);
                _footer.Controls.Add(_close);
                base.CancelButton = _close;
            }

            Controls.Add(_body);
            Controls.Add(_footer);
            Controls.Add(_header);
            ResumeLayout(false);
        }

        public Panel DialogBody
        {
            get { return _body; }
        }

        /// <summary>The Close button of the footer.</summary>
        public new Button CancelButton
        {
            get { return _close; }
        }

        public string TitleText
        {
            get { return _title.Text; }
            set { _title.Text = value; }
        }

        public string SubTitleText
        {
            get { return _subTitle.Text; }
            set { _subTitle.Text = value; }
        }

        public Image HeaderImage
        {
            get { return _image.Image; }
            set { _image.Image = value; }
        }

        /// <summary>The help topic of the form (the page of the help site that explains it).</summary>
        public string HelpTopic { get; set; }
    }
}
