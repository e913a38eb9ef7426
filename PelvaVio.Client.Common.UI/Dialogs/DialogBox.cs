namespace PelvaVio.Client.Common.UI.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using PelvaVio.Client.Artwork;
    using PelvaVio.Client.Common.Interfaces.Events;
    using PelvaVio.Core.EventBroker;
    using PelvaVio.Core.Log;

    /// <summary>
    /// Base of the client's dialogs: a header (title, subtitle, image) chosen by the header style,
    /// the body (DialogBody, given by the caller or an empty panel) and a footer with the buttons
    /// of the footer style. The dialog follows the broker's shutdown events: OnShutdownRequested
    /// may veto, OnShutdown closes it.
    /// </summary>
    public class DialogBox : Form
    {
        protected static readonly ILog Logger = LogManager.GetLogger();

        private static readonly List<Form> _registered = new List<Form>();
        private static FormCloser _closer;

        private readonly DialogHeaderStyle _headerStyle;
        private readonly DialogFooterStyle _footerStyle;
        private readonly Panel _header;
        private readonly Label _title;
        private readonly Label _subTitle;
        private readonly PictureBox _image;
        private readonly Panel _buttonPanel;
        private readonly Control _body;
        private Button _accept;
        private int _footerRight = 12;
        private readonly Button _cancel;

        public DialogBox(DialogHeaderStyle headerStyle, DialogFooterStyle footerStyle)
            : this(headerStyle, footerStyle, new Panel())
        {
        }

        public DialogBox(DialogHeaderStyle headerStyle, DialogFooterStyle footerStyle, Control body)
        {
            _headerStyle = headerStyle;
            _footerStyle = footerStyle;

            SuspendLayout();
            Font = new Font("Tahoma", 8.25F);
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            ShowIcon = true;

            _body = body ?? new Panel();
            _body.Location = new Point(0, 0);

            _header = new Panel { Dock = DockStyle.Top, Height = HeaderHeight, BackColor = Color.White, TabStop = false };
            _image = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage, BackColor = Color.Transparent };
            _title = new Label { AutoSize = false, Location = new Point(12, 8), Size = new Size(400, 20), BackColor = Color.Transparent, UseMnemonic = false, Font = new Font("Tahoma", 10F, FontStyle.Bold) };
            _subTitle = new Label { AutoSize = false, Location = new Point(24, 30), Size = new Size(388, 30), BackColor = Color.Transparent, UseMnemonic = false };
            _header.Controls.Add(_title);
            _header.Controls.Add(_subTitle);
            _header.Controls.Add(_image);
            _header.Visible = _headerStyle != DialogHeaderStyle.None && _headerStyle != DialogHeaderStyle.Supress;
            _image.Visible = _headerStyle != DialogHeaderStyle.Plain && _headerStyle != DialogHeaderStyle.TitleText;
            _subTitle.Visible = HeaderHeight > 40;
            if (_headerStyle == DialogHeaderStyle.Warning || _headerStyle == DialogHeaderStyle.Error)
            {
                _header.BackgroundImage = ClientArtwork.dlg_BannerWarning;
                _header.BackColor = Color.LightYellow;
            }
            else
                _header.BackgroundImage = ClientArtwork.dlg_Banner;
            _header.BackgroundImageLayout = ImageLayout.Stretch;

            _buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 48, TabStop = true };
            _buttonPanel.Visible = _footerStyle != DialogFooterStyle.None;
            if ((_footerStyle & DialogFooterStyle.Help) != 0)
                AddFooterButton("Help", DialogResult.None, ref _footerRight, ShowHelp, true);
            if ((_footerStyle & DialogFooterStyle.Close) != 0)
                _cancel = AddFooterButton("Close", DialogResult.Cancel, ref _footerRight, null, false);
            if ((_footerStyle & DialogFooterStyle.CancelOnly) != 0)
                _cancel = AddFooterButton("Cancel", DialogResult.Cancel, ref _footerRight, null, false);
            if ((_footerStyle & DialogFooterStyle.OkCopy) == DialogFooterStyle.OkCopy)
                AddFooterButton("Copy", DialogResult.None, ref _footerRight, CopyText, false);
            if ((_footerStyle & DialogFooterStyle.Ok) != 0)
                _accept = AddFooterButton("OK", DialogResult.None, ref _footerRight, AcceptClicked, false, new OkButton());

            Controls.Add(_body);
            Controls.Add(_buttonPanel);
            Controls.Add(_header);
            base.AcceptButton = _accept ?? _cancel;
            base.CancelButton = _cancel ?? _accept;
            ResumeLayout(false);

            ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(this);
            base.Shown += delegate { Shown(); };
        }

        private int HeaderHeight
        {
            get
            {
                switch (_headerStyle)
                {
                    case DialogHeaderStyle.Small:
                    case DialogHeaderStyle.SmallHeader:
                    case DialogHeaderStyle.Compact:
                    case DialogHeaderStyle.Single:
                    case DialogHeaderStyle.TitleText:
                        return 36;
                    case DialogHeaderStyle.Large:
                        return 80;
                    default:
                        return 64;
                }
            }
        }

        private Button AddFooterButton(string text, DialogResult result, ref int right, EventHandler click, bool left, Button button = null)
        {
            button = button ?? new Button { DialogResult = result };
            button.Text = text; button.Size = new Size(75, 23); button.UseVisualStyleBackColor = true;
            button.Anchor = left ? AnchorStyles.Left : AnchorStyles.Right;
            button.Location = left ? new Point(12, 13) : new Point(_buttonPanel.Width - right - 75, 13);
            if (!left)
                right += 81;
            if (click != null)
                button.Click += click;
            _buttonPanel.Controls.Add(button);
            return button;
        }

        /// <summary>The body of the dialog: the control given to the constructor, or an empty panel.</summary>
        public Control DialogBody
        {
            get { return _body; }
        }

        /// <summary>The footer panel that holds the buttons; dialogs add their own buttons here.</summary>
        public Panel DialogButtonPanel
        {
            get { return _buttonPanel; }
        }

        /// <summary>
        /// The OK button of the footer. A dialog that takes it gets one even when its footer style
        /// names none (the options dialog: CancelOnly, and its own accept that commits).
        /// </summary>
        public new Button AcceptButton
        {
            get
            {
                if (_accept == null)
                    base.AcceptButton = _accept = AddFooterButton("OK", DialogResult.None, ref _footerRight, AcceptClicked, false, new OkButton());
                return _accept;
            }
            set { base.AcceptButton = value; }
        }

        /// <summary>The Cancel (or Close) button of the footer.</summary>
        public new Button CancelButton
        {
            get { return _cancel ?? _accept; }
            set { base.CancelButton = value; }
        }

        public string TitleText
        {
            get { return _title.Text; }
            set
            {
                _title.Text = value;
                if (string.IsNullOrEmpty(Text))
                    Text = value;
            }
        }

        public virtual string SubTitleText
        {
            get { return _subTitle.Text; }
            set { _subTitle.Text = value; }
        }

        public Image HeaderImage
        {
            get { return _image.Image; }
            set { _image.Image = value; }
        }

        private ToolTip _toolTip;

        /// <summary>
        /// Shows text as the tool tip of control.
        /// </summary>
        public void SetToolTip(Control control, string text)
        {
            if (_toolTip == null)
                _toolTip = new ToolTip();
            _toolTip.SetToolTip(control, text);
        }

        public void SetWindowTitle(string title)
        {
            Text = title;
        }

        /// <summary>The help topic of the Help button; empty opens the help start page.</summary>
        protected virtual string SpecificHelpTopic
        {
            get { return string.Empty; }
        }

        /// <summary>When true, the OK button follows the validation of the body's controls.</summary>
        protected virtual bool PerformValidationOnEdit
        {
            get { return true; }
        }

        /// <summary>Called once the dialog is shown for the first time.</summary>
        protected new virtual void Shown()
        {
        }

        /// <summary>Called when OK is clicked; cancel keeps the dialog open.</summary>
        protected virtual void OnOK(out bool cancel)
        {
            cancel = PerformValidationOnEdit && !ValidateChildren();
        }

        /// <summary>Sizes the dialog to hold its header, body and footer.</summary>
        protected virtual void RecalcMinSize()
        {
            int header = _header.Visible ? _header.Height : 0;
            int footer = _buttonPanel.Visible ? _buttonPanel.Height : 0;
            Size body = _body.Size;
            ClientSize = new Size(Math.Max(body.Width, 300), body.Height + header + footer);
            Size min = _body.MinimumSize;
            if (!min.IsEmpty)
                MinimumSize = SizeFromClientSize(new Size(min.Width, min.Height + header + footer));
        }

        /// <summary>Widens the dialog to at least a 4 by 3 shape.</summary>
        protected virtual void AdjustTo4x3Aspect()
        {
            int width = Height * 4 / 3;
            if (Width < width)
                Width = width;
        }

        [EventSubscription(ShutdownRequestEventArgs.EventTopic)]
        protected virtual void OnShutdownRequested(object sender, ShutdownRequestEventArgs args)
        {
        }

        [EventSubscription("event://PelvaVio/Shutdown")]
        protected virtual void OnShutdown(object sender, ShutdownEventArgs args)
        {
            CloseOnOwnThread(this);
        }

        /// <summary>
        /// With SavePosition the dialog opens at the place and size it had when last closed; with
        /// AutoSaveOnClose too, closing it stores them (in the user configuration, per dialog type).
        /// </summary>
        protected bool SavePosition;
        protected bool AutoSaveOnClose;

        protected override void OnLoad(EventArgs e)
        {
            RecalcMinSize();
            AdjustTo4x3Aspect();
            _body.Dock = DockStyle.Fill;
            _body.BringToFront();
            if (SavePosition && !DesignMode)
                RestorePosition();
            base.OnLoad(e);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && SavePosition && AutoSaveOnClose && !DesignMode && WindowState == FormWindowState.Normal)
            {
                try
                {
                    var cfg = ServiceManager.Get<PelvaVio.Core.Configuration.IConfigurationManager>();
                    Rectangle b = Bounds;
                    cfg.SetUserProperty(PositionPath(cfg), new PelvaVio.Core.Configuration.PropertyItem(GetType().FullName,
                        string.Format("{0},{1},{2},{3}", b.X, b.Y, b.Width, b.Height)));
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
        }

        private void RestorePosition()
        {
            try
            {
                var cfg = ServiceManager.Get<PelvaVio.Core.Configuration.IConfigurationManager>();
                var prop = cfg.GetUserProperty(PositionPath(cfg), GetType().FullName);
                if (prop == null || string.IsNullOrEmpty(prop.Value))
                    return;
                string[] v = prop.Value.Split(',');
                Rectangle b = new Rectangle(int.Parse(v[0]), int.Parse(v[1]), int.Parse(v[2]), int.Parse(v[3]));
                // only a place that is still on a screen is taken back
                if (Screen.FromRectangle(b).WorkingArea.IntersectsWith(b))
                {
                    StartPosition = FormStartPosition.Manual;
                    Bounds = b;
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        private static string PositionPath(PelvaVio.Core.Configuration.IConfigurationManager cfg)
        {
            return "Dialogs" + cfg.PathChar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ServiceManager.Instance.Get<IEventBroker>().UnregisterSubscriber(this);
                }
                catch (Exception ex)
                {
                    Logger.Warn(ex);
                }
            }
            base.Dispose(disposing);
        }

        private void AcceptClicked(object sender, EventArgs e)
        {
            bool cancel;
            OnOK(out cancel);
            if (cancel || ((Button)sender).DialogResult == DialogResult.None)
                return;
            DialogResult = ((Button)sender).DialogResult;
            if (!Modal)
                Close();
        }

        /// <summary>
        /// The footer's OK button. Its DialogResult (OK unless the dialog sets another) is the result
        /// the dialog closes with after OnOK; a dialog that sets None keeps itself open on the click
        /// and closes itself. The button never sets the form's result before OnOK has run.
        /// </summary>
        private class OkButton : Button
        {
            private DialogResult _result = DialogResult.OK;

            public override DialogResult DialogResult
            {
                get { return _result; }
                set { _result = value; }
            }
        }

        private void CopyText(object sender, EventArgs e)
        {
            List<string> lines = new List<string>();
            lines.Add(TitleText);
            lines.Add(SubTitleText);
            CollectText(_body, lines);
            Clipboard.SetText(string.Join(Environment.NewLine, lines.FindAll(l => !string.IsNullOrEmpty(l)).ToArray()));
        }

        private static void CollectText(Control control, List<string> lines)
        {
            foreach (Control c in control.Controls)
            {
                if (c is Label || c is TextBoxBase)
                    lines.Add(c.Text);
                CollectText(c, lines);
            }
        }

        private void ShowHelp(object sender, EventArgs e)
        {
            string help = ServiceManager.Get<PelvaVio.Core.Configuration.IConfigurationManager>().GetAppProperty("HelpUrl");
            if (string.IsNullOrEmpty(help))
                return;
            string topic = SpecificHelpTopic;
            System.Diagnostics.Process.Start(string.IsNullOrEmpty(topic) ? help : new Uri(new Uri(help), topic).AbsoluteUri);
        }

        private static void CloseOnOwnThread(Form form)
        {
            if (form.IsDisposed || !form.IsHandleCreated)
                return;
            if (form.InvokeRequired)
                form.BeginInvoke(new MethodInvoker(form.Close));
            else
                form.Close();
        }

        /// <summary>
        /// Registers a form that is no DialogBox (e.g. a popup) so that it closes like the dialogs
        /// when the application shuts down. The form leaves the registry when it is disposed.
        /// </summary>
        public static void RegisterForm(Form form)
        {
            lock (_registered)
            {
                if (_closer == null)
                {
                    _closer = new FormCloser();
                    ServiceManager.Instance.Get<IEventBroker>().RegisterSubscriber(_closer);
                }
                _registered.Add(form);
            }
            form.Disposed += delegate
            {
                lock (_registered)
                    _registered.Remove(form);
            };
        }

        private class FormCloser
        {
            [EventSubscription("event://PelvaVio/Shutdown")]
            public void OnShutdown(object sender, ShutdownEventArgs args)
            {
                Form[] forms;
                lock (_registered)
                    forms = _registered.ToArray();
                foreach (Form form in forms)
                    CloseOnOwnThread(form);
            }
        }
    }
}
