/*
 * Builds the body of the web drive dialog. It collects an email, a password, a free drive letter
 * and a reconnect choice, and shows a three-tier status for the local drive settings that it reads
 * through Issues. The constructor prefills values from OptionsConfig, fills the drive list, and
 * runs DriveSettings once, which sets _errorStat. The dialog reads the public properties and
 * DriveSetting, and subscribes to ValuesChanged, which fires on email validation, on password key
 * up and leave, and on any DriveSetting assignment. The Correct button starts the diagnostic tool
 * and a 2-second timer that re-reads the checks until the status is no longer "error" or
 * "warning".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core.Log;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.UI;
using static PelvaVio.Client.Win32;
using System.ComponentModel;
using PelvaVio.Client.Web.Interfaces;
using PelvaVioClient = PelvaVio.Client.Web.Interfaces.VaultApplicationClient;
using PelvaVioService = PelvaVio.Client.Web.Interfaces.VaultApplicationClient;
using System.Runtime.Remoting.Messaging;

namespace PelvaVio.Client.WebDrive.UI.Dialog
{
    /// <summary>
    /// Body of the web drive dialog. It holds credentials, a free drive letter, the reconnect
    /// option, and the local drive-settings status with a button that launches the diagnostic tool.
    /// </summary>
    public class CreateWebDrivePanel : UserControl
    {
        /// <summary>
        /// Created by InitTimer in the constructor. It is started only by LaunchWebDavTool, and its
        /// own tick handler stops it.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;
        /// <summary>
        /// Caches for the check results, null until first read. The properties below fill them on
        /// demand, and the Refresh methods overwrite them.
        /// </summary>
        private string _webClientServiceStatus = null;
        private string _fileSize = null;
        private string _ieStatus = null;
        private string _sid = null;
        private string _nwProvider = null;
        
        /// <summary>
        /// Holds "error", "warning" or "notanerror" once DriveSettings has run, and null before
        /// that. Read through DriveSetting.
        /// </summary>
        public string _errorStat;


        /// <summary>
        /// Read lazily and cached, with null meaning not yet read. The Refresh methods overwrite
        /// the cache unconditionally for the timer.
        /// </summary>
        private string WebClientServiceStatus
        {
            get
            {
                if (_webClientServiceStatus == null)
                {
                    // DriveSettings compares this result against "Stopped" and "Manual".
                    _webClientServiceStatus = Issues.getStatusWebClient("WebClient");
                }
                return _webClientServiceStatus;
            }
        }

        private string FileSize
        {
            get
            {
                if (_fileSize == null)
                {
                    // DriveSettings compares this result against "Warning".
                    _fileSize = Issues.getStatusSize("FileSizeLimitInBytes");
                }
                return _fileSize;
            }
        }

        private string IEStatus
        {
            get
            {
                if (_ieStatus == null)
                {
                    // The IE setting is read for the current user's SID, so reading IEStatus also
                    // fills _sid.
                    _ieStatus = Issues.getStatusIE(Issues.getRegistryValueIEConnectionSetting("DefaultConnectionSettings", SID));
                }
                return _ieStatus;
            }
        }


        /// <summary>
        /// Current user's SID. It selects the per-user IE connection setting and is passed to the
        /// diagnostic tool.
        /// </summary>
        private string SID
        {
            get
            {
                // Unlike the other caches, this also treats an empty string as not yet read.
                if (String.IsNullOrEmpty(_sid))
                {
                    _sid = WindowsIdentity.GetCurrent().User.Value.ToString();
                }
                return _sid;
            }
        }

        private string NwProvider
        {
            get {
                if (_nwProvider == null)
                {
                    // DriveSettings upper-cases this value and compares it with "OK", so the match
                    // ignores case.
                    _nwProvider = Issues.GetRegistryValueForNetworkProvider();
                }
                return _nwProvider;
            }
        }


        /// <summary>
        /// Called from the timer tick. It skips the null check, so each tick sees the current
        /// service state instead of the cached one.
        /// </summary>
        private void RefreshWebClientServiceStatus()
        {
            _webClientServiceStatus = Issues.getStatusWebClient("WebClient");
        }

        private void RefreshFileSizeStatus()
        {
            _fileSize = Issues.getStatusSize("FileSizeLimitInBytes");
        }

        private void RefreshIEStatus()
        {
            _ieStatus = Issues.getStatusIE(Issues.getRegistryValueIEConnectionSetting("DefaultConnectionSettings", SID));
        }
        /// <summary>
        /// Same pattern for the network provider, which the tick refreshes last.
        /// </summary>
        private void RefreshNwProvider()
        {
            _nwProvider = Issues.GetRegistryValueForNetworkProvider();
        }


        /// <summary>
        /// Holds the tooltip for the Correct button.
        /// </summary>
        readonly ToolTip _tips = new ToolTip();
        public CreateWebDrivePanel()
        {
            InitializeComponent();
            // The timer must exist before LaunchWebDavTool can start it. It is not started here.
            InitTimer();
            // Prefills the saved logon email. Focus goes to the password when an email is already
            // known.
            OptionsConfig config = OptionsConfig.Fetch();
            _email.Text = config.LogonEmail;
            // Reconnect is checked by default each time the panel is created, whatever was saved
            // before.
            _autoConnect.Checked = true;
            if (String.IsNullOrEmpty(_email.Text))
            {
                ActiveControl = _email;
            }
            else
            {
                ActiveControl = _password;
            }
            // Candidate roots "A:\" to "Z:\", in the same form as DriveInfo.Name, so existing
            // drives can be removed by string match.
            List<string> drives = new List<string>();
            // The char loop runs from 'A' through 'Z' inclusive, so it adds 26 candidates.
            for (char letter = 'A'; letter <= 'Z'; letter++)
                drives.Add(string.Format(@"{0}:\", letter));

            // DriveInfo.Name has the form "C:\", so mounted letters match the candidates exactly.
            foreach (DriveInfo driveInfo in DriveInfo.GetDrives())
                drives.Remove(driveInfo.Name);

            // Second pass over a copy, since the list is modified. It drops letters that still
            // resolve as directories. A letter whose check throws stays in the list.
            foreach (string drive in drives.ToArray())
            {
                try
                {
                    if (Directory.Exists(drive))
                    {
                        drives.Remove(drive);
                    }
                }
                catch { }
            }


            // The letters stay in A-to-Z order. Example: if only C:\ and D:\ are in use, the list
            // holds A, B and E to Z (24 items), and index 23 preselects "Z:\".
            _drives.Items.AddRange(drives.ToArray());
            // Preselects the last free letter. With no free letters the index is -1, DriveName is
            // null and OK stays disabled.
            _drives.SelectedIndex = _drives.Items.Count - 1;
            // Email notifies only when validated on leaving the field. Password notifies on every
            // key up and on leave.
            _email.Validated += OnValuesChanged;

            // Replaces the designer text "button1". DriveSettings decides whether the button is
            // visible.
            button1.Text = "Correct";
            _tips.SetToolTip(button1,"Correct to launch the correction tool.");
            button1.Click += LaunchWebDavTool;

            // Runs after the controls are filled so it can disable them and set _errorStat. The
            // dialog then reads DriveSetting when it loads.
            DriveSettings();
        }

        /// <summary>
        /// Three tiers. A stopped WebClient service or a network provider other than "OK" (any
        /// case) gives "error" and disables input. A manual service start or an IE or file size
        /// warning gives "warning". Anything else gives "notanerror". When updates are not allowed
        /// the checks are skipped and the status is "notanerror".
        /// </summary>
        private void DriveSettings()
        {
            // The service and registry checks run only when AllowUpdates returns true.
            if (ClientConstants.AllowUpdates())
            {
                // This branch is tested first, so a stopped service gives "error" even when IE or
                // the file size would also warn. NwProvider is read only if the service is not
                // "Stopped".
                if (WebClientServiceStatus == "Stopped" || NwProvider.ToUpper() != "OK")
                {
                    Image drive4 = ClientArtwork.warning_48;
                    panel5.BackgroundImage = drive4;
                    panel5.BackgroundImageLayout = ImageLayout.Center;
                    panel5.Cursor = Cursors.Hand;
                    label1.Text = "Your current BelnoRen Drive settings will prevent connecting. Click Correct to view and optionally change the settings.";
                    // Disables the drive list and the credentials. The auto-connect checkbox stays
                    // enabled in this branch; RefreshWebDav is what toggles it.
                    _drives.Enabled = false;
                    _email.Enabled = false;
                    _password.Enabled = false;
                    button1.Visible = true;
                    _errorStat = "error";
                }
                else if (WebClientServiceStatus == "Manual" || IEStatus == "Warning" || FileSize == "Warning")
                {
                    
                    // Credentials stay enabled for a warning. Only the icon, the message and the
                    // Correct button change.
                    button1.Visible = true;
                    Image drive3 = ClientArtwork.warning_48;
                    panel5.BackgroundImage = drive3;
                    panel5.BackgroundImageLayout = ImageLayout.Center;
                    panel5.Cursor = Cursors.Hand;
                    label1.Text = "Your current BelnoRen Drive settings are not optimal. Click Correct to view and optionally change the settings.";
                    _errorStat = "warning";
                }
                else
                {
                    Image drive1 = ClientArtwork.webdrive_48;
                    panel5.BackgroundImage = drive1;
                    panel5.BackgroundImageLayout = ImageLayout.Center;
                    panel5.Cursor = Cursors.Hand;
                    label1.Text = "Your current BelnoRen Drive settings are optimal.";
                    button1.Visible = false;
                    _errorStat = "notanerror";
                }
            }
            else
            {
                // Hides the status icon and the Correct button.
                panel5.Visible = false;
                // panel6 holds the Correct button.
                panel6.Visible = false;
                label1.Text = "BelnoRen Drive settings are not verified on a hosted computer. Please contact your hosting provider or BelnoRen Support to verify them.";
                _errorStat = "notanerror";
            }
        }

        public string EMail
        {
            get { return _email.Text; }
        }
        public string Password
        {
            get { return _password.Text; }
        }
        public string DriveName
        {
            // Returns null when nothing is selected, for example with SelectedIndex -1.
            get { return _drives.SelectedItem as string; }
        }
        public bool Reconnect
        {
            get { return _autoConnect.Checked; }
        }

        public string DriveSetting
        {
            get { return _errorStat; }
            // The assigned value is not stored. Assigning only makes the dialog re-evaluate its OK
            // button.
            set { OnValuesChanged(value, EventArgs.Empty); }
        }

        public event EventHandler ValuesChanged;

        /// <summary>
        /// Always passes the panel and empty args, whatever sender the caller gave, so listeners
        /// see one consistent source.
        /// </summary>
        private void OnValuesChanged(object sender, EventArgs e)
        {
            if (ValuesChanged != null)
                ValuesChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Fires on every key release, so OK can be enabled as soon as the password becomes
        /// non-empty.
        /// </summary>
        private void OnPasswordKeyUp(object sender, KeyEventArgs e)
        {
            OnValuesChanged(sender, e);
        }

        private void LaunchWebDavTool(object sender, EventArgs e)
        {
            try
            {
                // Starts polling every 2 seconds, so changes made by the tool show up while the
                // dialog is open.
                refreshTimer.Start();
                string logFolder = null;

                // The diagnostic tool is expected in the client's base directory.
                logFolder = ClientConstants.BaseDirectory;
                if (!logFolder.EndsWith(@"\"))
                {
                    logFolder += @"\";
                }
                string webDavToolPath = Path.Combine(logFolder, @"PelvaVio.Client.WebDriveDiag.exe");

                Process myProcess = new Process();
                ProcessStartInfo myProcessStartInfo = myProcess.StartInfo;
                myProcessStartInfo.FileName = webDavToolPath;
                // The current user's SID is the tool's only argument. Failures are logged, not
                // shown.
                Process.Start(webDavToolPath,  WindowsIdentity.GetCurrent().User.Value.ToString());
            }
            catch (Exception e1)
            {
                Logger.Error(e1);
            }
        }

        /// <summary>
        /// Re-runs the checks. Any status other than "error", including "warning", re-enables input
        /// and notifies the dialog.
        /// </summary>
        private void RefreshWebDav()
        {
            // DriveSettings recomputes _errorStat and the status display. The branches below then
            // notify the dialog through the DriveSetting setter.
            DriveSettings();
            if (_errorStat == "error")
            {
                // Assigning the setter raises ValuesChanged. The dialog then reads "error" from
                // _errorStat and disables OK.
                DriveSetting = "error";
                _email.Enabled = false;
                _password.Enabled = false;
                _drives.Enabled = false;
                _autoConnect.Enabled = false;
            }
            else
            {
                // The assigned string is discarded, so _errorStat keeps "warning" if DriveSettings
                // set it. That status still allows OK.
                DriveSetting = "notanerror";
                _email.Enabled = true;
                _password.Enabled = true;
                _drives.Enabled = true;
                _autoConnect.Enabled = true;
            }
        }


        private void InitTimer()
        {
            // A Windows Forms timer raises Tick on the UI thread, so the tick handler can update
            // controls directly.
            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Tick += new EventHandler(refreshTimer_Tick);
            // Sets the timer interval to 2 seconds.
            refreshTimer.Interval = 2000;
        }

        /// <summary>
        /// Polls while the status is "error" or "warning". A null status or "notanerror" stops the
        /// timer and shows the optimal state.
        /// </summary>
        private void refreshTimer_Tick(Object sender, EventArgs e)
        {
            // Example: after Correct with status "warning", each tick re-reads the checks and
            // re-runs DriveSettings. Once that yields "notanerror", the next tick takes the else
            // branch and stops.
            if (!string.IsNullOrEmpty(_errorStat) && _errorStat != "notanerror")
            {
                RefreshWebClientServiceStatus();
                RefreshIEStatus();
                RefreshFileSizeStatus();
                RefreshWebDav();
                // Refreshed after RefreshWebDav, so a provider change is seen one tick (2 s)
                // later.
                RefreshNwProvider();
            }
            else
            {
                // Stopping the timer needs one extra tick after recovery. That tick only repaints
                // the same optimal state that DriveSettings shows.
                refreshTimer.Stop();
                Image select = ClientArtwork.webdrive_48;
                panel5.BackgroundImage = select;
                panel5.BackgroundImageLayout = ImageLayout.Center;
                panel5.Cursor = Cursors.Hand;
                label1.Text = "Your current BelnoRen Drive settings are optimal.";
                button1.Visible = false;
            }
        }
        #region Windows Forms Designer Generated Code

        private IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Static logger shared by all instances, used by LaunchWebDavTool.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger();
        private ComboBox _drives;
        private CheckBox _autoConnect;
        private TextBox _password;
        private TextBox _email;
        private PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel4;
        private Panel panel4;
        private Panel panel5;
        private Panel panel6;
        private Button button1;
        private Label label1;

        /// <summary>
        /// Lays out, from top to bottom, the settings status block, the drive list, the reconnect
        /// option and the credentials panel. TabIndex sets the keyboard order within each
        /// container.
        /// </summary>
        private void InitializeComponent()
        {
            this._password = new System.Windows.Forms.TextBox();
            this._email = new System.Windows.Forms.TextBox();
            this.headerLabel4 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.button1 = new System.Windows.Forms.Button();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this._drives = new System.Windows.Forms.ComboBox();
            this._autoConnect = new System.Windows.Forms.CheckBox();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel1 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel2 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel3 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            PelvaVio.Client.Common.UI.Controls.HeaderLabel headerLabel6 = new PelvaVio.Client.Common.UI.Controls.HeaderLabel();
            System.Windows.Forms.Panel panel3 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            panel3.SuspendLayout();
            panel6.SuspendLayout();
            panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // headerLabel1
            // 
            headerLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            headerLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headerLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            headerLabel1.Location = new System.Drawing.Point(17, 89);
            headerLabel1.MaximumSize = new System.Drawing.Size(99999, 24);
            headerLabel1.MinimumSize = new System.Drawing.Size(5, 24);
            headerLabel1.Name = "headerLabel1";
            headerLabel1.Padding = new System.Windows.Forms.Padding(2);
            headerLabel1.Size = new System.Drawing.Size(593, 24);
            headerLabel1.TabIndex = 1;
            headerLabel1.TabStop = false;
            headerLabel1.Text = "Select the drive letter to use";
            headerLabel1.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // headerLabel2
            // 
            headerLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            headerLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headerLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            headerLabel2.Location = new System.Drawing.Point(15, 149);
            headerLabel2.MaximumSize = new System.Drawing.Size(99999, 24);
            headerLabel2.MinimumSize = new System.Drawing.Size(5, 24);
            headerLabel2.Name = "headerLabel2";
            headerLabel2.Padding = new System.Windows.Forms.Padding(2);
            headerLabel2.Size = new System.Drawing.Size(593, 24);
            headerLabel2.TabIndex = 4;
            headerLabel2.TabStop = false;
            headerLabel2.Text = "Connection options";
            headerLabel2.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel1
            // 
            panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel1.AutoSize = true;
            panel1.Controls.Add(this._password);
            panel1.Controls.Add(this._email);
            panel1.Controls.Add(this.headerLabel4);
            panel1.Controls.Add(headerLabel3);
            panel1.Location = new System.Drawing.Point(10, 210);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(623, 60);
            panel1.TabIndex = 10;
            // 
            // _password
            // 
            this._password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._password.Location = new System.Drawing.Point(110, 37);
            this._password.Name = "_password";
            this._password.Size = new System.Drawing.Size(430, 20);
            this._password.TabIndex = 3;
            this._password.UseSystemPasswordChar = true;
            this._password.Leave += new System.EventHandler(this.OnValuesChanged);
            this._password.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnPasswordKeyUp);
            // 
            // _email
            // 
            this._email.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._email.Location = new System.Drawing.Point(110, 10);
            this._email.Name = "_email";
            this._email.Size = new System.Drawing.Size(430, 20);
            this._email.TabIndex = 1;
            // 
            // headerLabel4
            // 
            this.headerLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.headerLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.headerLabel4.Location = new System.Drawing.Point(7, 33);
            this.headerLabel4.MaximumSize = new System.Drawing.Size(99999, 24);
            this.headerLabel4.MinimumSize = new System.Drawing.Size(5, 24);
            this.headerLabel4.Name = "headerLabel4";
            this.headerLabel4.Padding = new System.Windows.Forms.Padding(2);
            this.headerLabel4.Size = new System.Drawing.Size(97, 24);
            this.headerLabel4.TabIndex = 2;
            this.headerLabel4.TabStop = false;
            this.headerLabel4.Text = "Password";
            this.headerLabel4.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // headerLabel3
            // 
            headerLabel3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headerLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            headerLabel3.Location = new System.Drawing.Point(7, 6);
            headerLabel3.MaximumSize = new System.Drawing.Size(99999, 24);
            headerLabel3.MinimumSize = new System.Drawing.Size(5, 24);
            headerLabel3.Name = "headerLabel3";
            headerLabel3.Padding = new System.Windows.Forms.Padding(2);
            headerLabel3.Size = new System.Drawing.Size(97, 24);
            headerLabel3.TabIndex = 0;
            headerLabel3.TabStop = false;
            headerLabel3.Text = "Email";
            headerLabel3.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel2.Location = new System.Drawing.Point(13, 143);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(623, 4);
            panel2.TabIndex = 2;
            // 
            // headerLabel6
            // 
            headerLabel6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            headerLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            headerLabel6.Location = new System.Drawing.Point(7, 0);
            headerLabel6.MaximumSize = new System.Drawing.Size(99999, 24);
            headerLabel6.MinimumSize = new System.Drawing.Size(5, 24);
            headerLabel6.Name = "headerLabel6";
            headerLabel6.Padding = new System.Windows.Forms.Padding(2);
            headerLabel6.Size = new System.Drawing.Size(576, 24);
            headerLabel6.TabIndex = 0;
            headerLabel6.TabStop = false;
            headerLabel6.Text = "BelnoRen Drive settings";
            headerLabel6.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel3
            // 
            panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panel3.AutoSize = true;
            panel3.Controls.Add(this.panel6);
            panel3.Controls.Add(headerLabel6);
            panel3.Controls.Add(this.panel5);
            panel3.Controls.Add(this.panel4);
            panel3.Location = new System.Drawing.Point(10, 10);
            panel3.Name = "panel3";
            panel3.Size = new System.Drawing.Size(627, 92);
            panel3.TabIndex = 1;
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.Controls.Add(this.button1);
            this.panel6.Location = new System.Drawing.Point(472, 30);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(120, 29);
            this.panel6.TabIndex = 5;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(0, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(68, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Location = new System.Drawing.Point(7, 17);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(57, 59);
            this.panel5.TabIndex = 4;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label1);
            this.panel4.Location = new System.Drawing.Point(70, 30);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(390, 40);
            this.panel4.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(390, 40);
            this.label1.TabIndex = 0;
            this.label1.Text = "Your current BelnoRen Drive settings will prevent connecting. Click Correct to " +
                "view and optionally change the settings.";
            // 
            // _drives
            // 
            this._drives.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._drives.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._drives.FormattingEnabled = true;
            this._drives.Location = new System.Drawing.Point(20, 119);
            this._drives.Name = "_drives";
            this._drives.Size = new System.Drawing.Size(620, 21);
            this._drives.TabIndex = 3;
            // 
            // _autoConnect
            // 
            this._autoConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._autoConnect.AutoSize = true;
            this._autoConnect.Location = new System.Drawing.Point(13, 167);
            this._autoConnect.Name = "_autoConnect";
            this._autoConnect.Padding = new System.Windows.Forms.Padding(10);
            this._autoConnect.Size = new System.Drawing.Size(291, 37);
            this._autoConnect.TabIndex = 5;
            this._autoConnect.Text = "Reconnect when I sign in to my BelnoRen account";
            this._autoConnect.UseVisualStyleBackColor = true;
            // 
            // CreateWebDrivePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(panel1);
            this.Controls.Add(this._autoConnect);
            this.Controls.Add(headerLabel2);
            this.Controls.Add(this._drives);
            this.Controls.Add(panel2);
            this.Controls.Add(headerLabel1);
            this.Controls.Add(panel3);
            this.MinimumSize = new System.Drawing.Size(300, 180);
            this.Name = "CreateWebDrivePanel";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Size = new System.Drawing.Size(653, 288);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel3.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

     }
}
