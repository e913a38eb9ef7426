/*
 * A modal dialog lets the user choose where scanned PDF files are sent, and stores that choice in
 * the AttachToInbox flag of a PluginSetting. The radio buttons' CheckedChanged handlers write the
 * flag as soon as the selection changes. OnFormClosed keeps the new value on OK and otherwise
 * restores the value saved when the dialog was built. Callers pass their settings object in and
 * read it back through Settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.CaptureOnTouch.Properties;

namespace PelvaVio.Client.CaptureOnTouch
{
    /// <summary>
    /// A simple dialog that allows us to configure the output of the scanned
    /// PDF files. They can be sent to the currently active BelnoRen window
    /// or to the Inbox.
    /// </summary>
    public class ConfigureSettingsDlg : Form
    {
        #region Fields

        private readonly PluginSetting _settings;
        /// <summary>
        /// Holds the flag as it was when the dialog opened; it stays false when the parameterless
        /// constructor is used alone.
        /// </summary>
        private bool _originalAttachToInbox;

        private IContainer components;
        private Panel _btnPanel;
        private Button _btnOK;
        private Button _btnCancel;
        private Panel _contentPanel;
        private PictureBox pictureBanner3;
        private PictureBox pictureBanner2;
        private RadioButton _btnInbox;
        private RadioButton _btnAttach;
        private PictureBox pictureBanner1;
        private Panel panel1;
        private Label label1;

        #endregion
        #region Constructor

        public ConfigureSettingsDlg()
        {
            InitializeComponent();
            // Gives Settings an object even when no settings are passed in.
            _settings = new PluginSetting();
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the controls exist and its placeholder
        /// settings object is replaced by the caller's.
        /// </summary>
        public ConfigureSettingsDlg(PluginSetting settings) : this()
        {
            _settings = settings;
            _originalAttachToInbox = _settings.AttachToInbox;
            // Setting Checked raises CheckedChanged, whose handlers write the same value back into
            // _settings.
            _btnAttach.Checked = !_settings.AttachToInbox;
            _btnInbox.Checked  = _settings.AttachToInbox;
        }

        #endregion
        #region Properties

        public PluginSetting Settings
        {
            get { return _settings; }
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// Also runs when this button is unchecked, so the stored value comes from whichever
        /// handler runs last. Changes reach the caller's object at once; closing without OK restores
        /// the value the dialog was opened with.
        /// </summary>
        private void _btnAttach_CheckedChanged(object sender, EventArgs e)
        {
            _settings.AttachToInbox = false;
        }

        private void _btnInbox_CheckedChanged(object sender, EventArgs e)
        {
            _settings.AttachToInbox = true;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Suppose the dialog opened with true and the user picks the attach option (false),
            // then presses Escape. CancelButton gives the result Cancel, so the flag goes back to
            // true.
            if (DialogResult == DialogResult.OK)
                _originalAttachToInbox = _settings.AttachToInbox;
            else
                _settings.AttachToInbox = _originalAttachToInbox;
            base.OnFormClosed(e);
        }

        #endregion
        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The CheckedChanged handlers are attached here, before the settings constructor sets
        /// Checked. That order is why the initial selection writes through to the settings object.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ConfigureSettingsDlg));
            this._btnPanel = new Panel();
            this._btnOK = new Button();
            this._btnCancel = new Button();
            this._contentPanel = new Panel();
            this.pictureBanner3 = new PictureBox();
            this.pictureBanner2 = new PictureBox();
            this._btnInbox = new RadioButton();
            this._btnAttach = new RadioButton();
            this.pictureBanner1 = new PictureBox();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this._btnPanel.SuspendLayout();
            this._contentPanel.SuspendLayout();
            ((ISupportInitialize)(this.pictureBanner3)).BeginInit();
            ((ISupportInitialize)(this.pictureBanner2)).BeginInit();
            ((ISupportInitialize)(this.pictureBanner1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // _btnPanel
            //
            this._btnPanel.Controls.Add(this._btnOK);
            this._btnPanel.Controls.Add(this._btnCancel);
            this._btnPanel.Dock = DockStyle.Bottom;
            this._btnPanel.Location = new Point(0, 289);
            this._btnPanel.Name = "_btnPanel";
            this._btnPanel.Size = new Size(525, 49);
            this._btnPanel.TabIndex = 0;
            //
            // _btnOK
            //
            this._btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnOK.DialogResult = DialogResult.OK;
            this._btnOK.Location = new Point(307, 14);
            this._btnOK.Name = "_btnOK";
            this._btnOK.Size = new Size(100, 23);
            this._btnOK.TabIndex = 0;
            this._btnOK.Text = "OK";
            this._btnOK.UseVisualStyleBackColor = true;
            //
            // _btnCancel
            //
            this._btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._btnCancel.DialogResult = DialogResult.Cancel;
            this._btnCancel.Location = new Point(413, 14);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new Size(100, 23);
            this._btnCancel.TabIndex = 0;
            this._btnCancel.Text = "&Cancel";
            this._btnCancel.UseVisualStyleBackColor = true;
            //
            // _contentPanel
            //
            this._contentPanel.BackColor = Color.White;
            this._contentPanel.Controls.Add(this.pictureBanner3);
            this._contentPanel.Controls.Add(this.pictureBanner2);
            this._contentPanel.Controls.Add(this._btnInbox);
            this._contentPanel.Controls.Add(this._btnAttach);
            this._contentPanel.Dock = DockStyle.Fill;
            this._contentPanel.Location = new Point(0, 50);
            this._contentPanel.Name = "_contentPanel";
            this._contentPanel.Padding = new Padding(50);
            this._contentPanel.Size = new Size(525, 239);
            this._contentPanel.TabIndex = 0;
            //
            // pictureBanner3
            //
            this.pictureBanner3.BackgroundImage = Resources.inbox_pelvavio_48;
            this.pictureBanner3.Location = new Point(53, 126);
            this.pictureBanner3.MaximumSize = new Size(32767, 48);
            this.pictureBanner3.MinimumSize = new Size(50, 48);
            this.pictureBanner3.Name = "pictureBanner3";
            this.pictureBanner3.Padding = new Padding(60, 3, 10, 3);
            this.pictureBanner3.Size = new Size(50, 48);
            this.pictureBanner3.TabIndex = 2;
            this.pictureBanner3.TabStop = false;
            //
            // pictureBanner2
            //
            this.pictureBanner2.BackgroundImage = Resources.attach_48_dis;
            this.pictureBanner2.Location = new Point(53, 53);
            this.pictureBanner2.MaximumSize = new Size(32767, 48);
            this.pictureBanner2.MinimumSize = new Size(50, 48);
            this.pictureBanner2.Name = "pictureBanner2";
            this.pictureBanner2.Padding = new Padding(60, 3, 10, 3);
            this.pictureBanner2.Size = new Size(50, 48);
            this.pictureBanner2.TabIndex = 2;
            this.pictureBanner2.TabStop = false;
            //
            // _btnInbox
            //
            this._btnInbox.AutoSize = true;
            this._btnInbox.Location = new Point(115, 142);
            this._btnInbox.Name = "_btnInbox";
            this._btnInbox.Size = new Size(291, 17);
            this._btnInbox.TabIndex = 0;
            this._btnInbox.TabStop = true;
            this._btnInbox.Text = "Send scanned PDF files to the BelnoRen Inbox window";
            this._btnInbox.UseVisualStyleBackColor = true;
            this._btnInbox.CheckedChanged += new EventHandler(this._btnInbox_CheckedChanged);
            //
            // _btnAttach
            //
            this._btnAttach.AutoSize = true;
            this._btnAttach.Location = new Point(115, 68);
            this._btnAttach.Name = "_btnAttach";
            this._btnAttach.Size = new Size(297, 17);
            this._btnAttach.TabIndex = 0;
            this._btnAttach.TabStop = true;
            this._btnAttach.Text = "Send scanned PDF files to the active BelnoRen window.";
            this._btnAttach.UseVisualStyleBackColor = true;
            this._btnAttach.CheckedChanged += new EventHandler(this._btnAttach_CheckedChanged);
            //
            // pictureBanner1
            //
            this.pictureBanner1.BackColor = SystemColors.Control;
            this.pictureBanner1.BackgroundImage = Resources.scansnap_48;
            this.pictureBanner1.Dock = DockStyle.Right;
            this.pictureBanner1.Location = new Point(475, 0);
            this.pictureBanner1.MaximumSize = new Size(48, 48);
            this.pictureBanner1.MinimumSize = new Size(50, 48);
            this.pictureBanner1.Name = "pictureBanner1";
            this.pictureBanner1.Padding = new Padding(60, 3, 10, 3);
            this.pictureBanner1.Size = new Size(50, 48);
            this.pictureBanner1.TabIndex = 1;
            this.pictureBanner1.TabStop = false;
            this.pictureBanner1.WaitOnLoad = true;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.pictureBanner1);
            this.panel1.Dock = DockStyle.Top;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(525, 50);
            this.panel1.TabIndex = 1;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(289, 20);
            this.label1.TabIndex = 2;
            this.label1.Text = "Canon Capture On Touch Configuration";
            //
            // ConfigureSettingsDlg
            //
            this.AcceptButton = this._btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this._btnCancel;
            this.ClientSize = new Size(525, 338);
            this.Controls.Add(this._contentPanel);
            this.Controls.Add(this._btnPanel);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigureSettingsDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Configure Output - BelnoRen";
            this.TopMost = true;
            this._btnPanel.ResumeLayout(false);
            this._contentPanel.ResumeLayout(false);
            this._contentPanel.PerformLayout();
            ((ISupportInitialize)(this.pictureBanner3)).EndInit();
            ((ISupportInitialize)(this.pictureBanner2)).EndInit();
            ((ISupportInitialize)(this.pictureBanner1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
