using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.SDK.Dialogs.Bases
{
    /// <summary>
    /// Base of the SDK's dialogs: a header (title, subtitle, image), the body (DialogBody, given by the
    /// caller or an empty panel) and a footer with the buttons of the footer style. The window's
    /// position and size are kept between uses (<see cref="SerializedForm"/>). A dialog can bind its
    /// controls to its own properties (ChangeProperty raises PropertyChanged).
    /// </summary>
    public class DialogBox : SerializedForm, INotifyPropertyChanged
    {
        private readonly DialogHeaderStyle _headerStyle;
        private readonly Panel _header;
        private readonly Label _title;
        private readonly Label _subTitle;
        private readonly PictureBox _image;
        private readonly Panel _buttonPanel;
        private readonly Control _body;
        private readonly Button _accept;
        private readonly Button _cancel;

        public DialogBox(DialogHeaderStyle headerStyle, DialogFooterStyle footerStyle)
            : this(headerStyle, footerStyle, new Panel())
        {
        }

        public DialogBox(DialogHeaderStyle headerStyle, DialogFooterStyle footerStyle, Control body)
        {
            _headerStyle = headerStyle;

            SuspendLayout();
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;

            _body = body ?? new Panel();
            _body.Location = new Point(0, 0);

            _header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White, TabStop = false };
            _image = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Transparent };
            _title = new Label { AutoSize = false, Location = new Point(12, 8), Size = new Size(400, 20), BackColor = Color.Transparent, UseMnemonic = false, Font = new Font("Tahoma", 10F, FontStyle.Bold) };
            _subTitle = new Label { AutoSize = false, Location = new Point(24, 30), Size = new Size(388, 30), BackColor = Color.Transparent, UseMnemonic = false };
            _header.Controls.Add(_title);
            _header.Controls.Add(_subTitle);
            _header.Controls.Add(_image);
            _header.BackgroundImage = ClientArtwork.dlg_Banner;
            _header.BackgroundImageLayout = ImageLayout.Stretch;
            _header.Visible = _headerStyle != DialogHeaderStyle.None;

            _buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 48, TabStop = true };
            _buttonPanel.BackgroundImage = ClientArtwork.dlg_Footer;
            _buttonPanel.BackgroundImageLayout = ImageLayout.Stretch;
            if (footerStyle == DialogFooterStyle.Close)
            {
                // the one button accepts what the dialog shows and closes it
                _accept = _cancel = AddFooterButton("Close", 12);
                _accept.DialogResult = DialogResult.OK;
            }
            else
            {
                _cancel = AddFooterButton("Cancel", 12);
                _cancel.DialogResult = DialogResult.Cancel;
                _accept = AddFooterButton("OK", 93);
                _accept.DialogResult = DialogResult.OK;
            }

            Controls.Add(_body);
            Controls.Add(_buttonPanel);
            Controls.Add(_header);
            base.AcceptButton = _accept;
            base.CancelButton = _cancel;
            ResumeLayout(false);
        }

        private Button AddFooterButton(string text, int right)
        {
            Button button = new Button { Text = text, Size = new Size(75, 23), UseVisualStyleBackColor = true };
            button.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            button.Location = new Point(_buttonPanel.Width - right - 75, 13);
            _buttonPanel.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// The body of the dialog: the control given to the constructor, or an empty panel.
        /// </summary>
        public Control DialogBody
        {
            get { return _body; }
        }

        /// <summary>
        /// The footer panel that holds the buttons; dialogs add their own controls here.
        /// </summary>
        public Panel DialogButtonPanel
        {
            get { return _buttonPanel; }
        }

        /// <summary>
        /// The OK button of the footer (the Close button of a Close footer).
        /// </summary>
        public new Button AcceptButton
        {
            get { return _accept; }
        }

        /// <summary>
        /// The Cancel button of the footer (the Close button of a Close footer).
        /// </summary>
        public new Button CancelButton
        {
            get { return _cancel; }
        }

        public string TitleText
        {
            get { return _title.Text; }
            set
            {
                _title.Text = value;
                Text = value;
            }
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

        /// <summary>
        /// The help topic of this dialog, opened with F1.
        /// </summary>
        protected virtual string SpecificHelpTopic
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Called when the dialog closes with OK (the OK or Close button); cancel keeps it open.
        /// </summary>
        protected virtual void OnOK(out bool cancel)
        {
            cancel = false;
        }

        /// <summary>
        /// Sizes the dialog to hold its header, the body's minimum size and the footer.
        /// </summary>
        protected virtual void RecalcMinSize()
        {
            int header = _header.Visible ? _header.Height : 0;
            int footer = _buttonPanel.Height;
            Size min = _body.MinimumSize;
            if (!min.IsEmpty)
                MinimumSize = SizeFromClientSize(new Size(min.Width, min.Height + header + footer));
        }

        protected override void OnLoad(EventArgs e)
        {
            Size body = _body.Size;
            int header = _header.Visible ? _header.Height : 0;
            ClientSize = new Size(Math.Max(body.Width, 300), body.Height + header + _buttonPanel.Height);
            RecalcMinSize();
            _body.Dock = DockStyle.Fill;
            _body.BringToFront();
            base.OnLoad(e);
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            hevent.Handled = true;
            string help = System.Configuration.ConfigurationManager.AppSettings["HelpUrl"];
            if (string.IsNullOrEmpty(help))
                return;
            string topic = SpecificHelpTopic;
            try
            {
                System.Diagnostics.Process.Start(string.IsNullOrEmpty(topic) ? help : new Uri(new Uri(help), topic).AbsoluteUri);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Stores <paramref name="value"/> in <paramref name="field"/> and, when it differs, raises
        /// PropertyChanged for <paramref name="propertyName"/>.
        /// </summary>
        protected void ChangeProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tests the business rules of the properties <paramref name="control"/> is bound to, with
        /// their current values; shows the first failure on <paramref name="errors"/> (when given).
        /// </summary>
        public static bool ValidateControl(Control control, ErrorProvider errors)
        {
            bool valid = true;
            string message = string.Empty;
            foreach (Binding binding in control.DataBindings)
            {
                var bindingSource = binding.DataSource as BindingSource;
                object source = bindingSource != null ? bindingSource.Current : binding.DataSource;
                if (source == null)
                    continue;
                PropertyInfo property = source.GetType().GetProperty(binding.BindingMemberInfo.BindingField);
                if (property == null)
                    continue;
                foreach (BusinessRule rule in Attribute.GetCustomAttributes(property, typeof(BusinessRule), true))
                {
                    string error;
                    if (!rule.Test(source, property.Name, property.GetValue(source, null), out error))
                    {
                        if (valid)
                            message = error ?? string.Empty;
                        valid = false;
                    }
                }
            }
            if (errors != null)
                errors.SetError(control, valid ? string.Empty : message);
            return valid;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK && !e.Cancel)
            {
                bool cancel;
                OnOK(out cancel);
                if (cancel)
                {
                    e.Cancel = true;
                    DialogResult = DialogResult.None;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
