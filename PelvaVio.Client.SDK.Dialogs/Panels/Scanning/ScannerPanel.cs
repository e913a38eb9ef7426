namespace PelvaVio.Client.SDK.Dialogs.Panels.Scanning
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using PelvaVio.Client.SDK.Dialogs.Controls;
    using PelvaVio.Client.SDK.Dialogs.Events;
    using PelvaVio.Client.SDK.Dialogs.Objects;

    /// <summary>
    /// The left side of the attach dialog: the scan / browse / inbox choices (<see cref="ScanControl"/>)
    /// above the name and description the attached document gets (bound to the dialog's document
    /// binding). The name and description appear once there is something to attach.
    /// </summary>
    public class ScannerPanel : UserControl
    {
        private const int LabelSize = 100;

        private readonly ScanControl _scanControl;
        private readonly Panel _properties;
        private readonly BindingSource _binding;
        private System.ComponentModel.IContainer components;

        public event ScanNowEventHandler OnScanNow;
        public event UploadFileEventHandler OnUploadFile;
        public event UploadFilesEventHandler OnUploadFiles;
        public event EventHandler OnBrowseInbox;

        public ScannerPanel(ObjectBinding document, bool allowScan, bool allowInbox)
        {
            components = new System.ComponentModel.Container();
            _binding = new BindingSource(components);
            _binding.DataSource = document;

            SuspendLayout();

            _scanControl = new ScanControl(allowInbox);
            _scanControl.Name = "_scanControl";
            _scanControl.Dock = DockStyle.Top;
            // When scanning is not allowed, the choices stay visible but disabled.
            _scanControl.Enabled = allowScan;
            _scanControl.OnScanNow += ScanControlOnScanNow;
            _scanControl.OnUploadFile += ScanControlOnUploadFile;
            _scanControl.OnUploadFiles += ScanControlOnUploadFiles;
            _scanControl.OnBrowseInbox += ScanControlOnBrowseInbox;

            _properties = new Panel();
            _properties.Name = "_properties";
            _properties.Dock = DockStyle.Fill;
            _properties.Padding = new Padding(3);
            _properties.Visible = false;
            AddField("Name:", "Name", 128);
            AddField("Description:", "Description", 512);

            // Docking lays out from the back of the z-order: the scan choices take the top strip
            // and the fields fill the rest.
            Controls.Add(_properties);
            Controls.Add(_scanControl);

            MinimumSize = new Size(_scanControl.MinimumSize.Width, _scanControl.MinimumSize.Height + 2 * 28);
            Name = "ScannerPanel";
            Size = new Size(380, 380);
            ResumeLayout(false);
        }

        private void AddField(string title, string field, int maxLen)
        {
            var pair = new NameValuePair();
            pair.DataBindings.Add("Value", _binding, field, true, DataSourceUpdateMode.OnPropertyChanged);
            pair.Dock = DockStyle.Top;
            pair.Label = title;
            pair.LabelSize = LabelSize;
            pair.SetMaxLen(maxLen - 1);
            pair.Name = string.Format("{0}={1}", title, field);
            pair.TabIndex = _properties.Controls.Count;
            _properties.Controls.Add(pair);
            // Each new row goes below the earlier ones.
            _properties.Controls.SetChildIndex(pair, 0);
        }

        /// <summary>
        /// A scan delivered its pages: the document's name and description can now be set.
        /// </summary>
        public void ScanComplete()
        {
            _properties.Visible = true;
        }

        private void ScanControlOnScanNow(object sender, ScanNowEventArgs args)
        {
            if (OnScanNow != null)
                OnScanNow(sender, args);
        }

        private void ScanControlOnUploadFile(object sender, UploadFileEventArgs args)
        {
            if (OnUploadFile != null)
                OnUploadFile(sender, args);
            _properties.Visible = true;
        }

        private void ScanControlOnUploadFiles(object sender, UploadFilesEventArgs args)
        {
            if (OnUploadFiles != null)
                OnUploadFiles(sender, args);
        }

        private void ScanControlOnBrowseInbox(object sender, EventArgs e)
        {
            if (OnBrowseInbox != null)
                OnBrowseInbox(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
