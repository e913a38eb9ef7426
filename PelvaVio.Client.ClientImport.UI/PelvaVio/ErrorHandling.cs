/*
 * Shows an error message in a dialog whose text can hold clickable links, with a context menu to
 * copy details and a button to forward the error to support. All three constructors funnel into
 * one path: the message is normalised, links are parsed out of it, and the title, shown text and
 * optional full exception text are kept. Copy and the support request prefer the full exception
 * text when there is one and use the shown message otherwise.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Utilities;
using PelvaVio.Core;
using PelvaVio.Core.Utils;
using System.Drawing;
using BelnoRen;
using BelnoRen.Core;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio
{
	public class ErrorHandling : DialogBox
    {
        private string _title;
        private string _message;
        private string _exception;


        private System.ComponentModel.IContainer components = null;

        public ErrorHandling(string title, string message)
            : base(DialogHeaderStyle.Supress, DialogFooterStyle.OkCopy) {
            InitializeComponent();

            // Default title, replaced only when a non-empty title is given.
            TitleText = "Application Error";

            _details.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            _details.UseMnemonic = false;
            _details.Links.Clear();
            _details.LinkClicked += VisitLink;

            if (!String.IsNullOrEmpty(title))
                TitleText = String.Format(@"{0}", title);

            string data = String.Format(@"{0}", message);
            // Line breaks are normalised: \r is dropped and each \n becomes Environment.NewLine,
            // so "a\r\nb" and "a\nb" both end up as a, newline, b.
            data = data.Replace("\r", "").Replace("\n", Environment.NewLine);
            _details.Text = data;

            // Hyperlinks.Parse returns the links and the text they refer to; the label text is set
            // again from that output so the links line up with what is shown.
            LinkLabel.Link[]         work = Hyperlinks.Parse(data, out data);
            _details.Text            = data;

            // Each link is added on its own, so one that the label rejects is skipped without
            // losing the rest.
            foreach (LinkLabel.Link revelation in work) 
                try {
                    _details.Links.Add(revelation);
                }
                catch { }

            _details.ContextMenu = new ContextMenu(
                new MenuItem[] { 
                    new MenuItem("Copy Details", new EventHandler(Copy))
                 }
            );

            _title = TitleText;
            _message = data;
            // Stays null unless the ExceptionEventArgs constructor sets it.
            _exception = null;
        }

        public ErrorHandling(string title, string message, bool allowSendToSupport)
            : this(title, message) {
            // The support button is visible by default; this overload can hide it.
            _support.Visible = allowSendToSupport;
        }

        public ErrorHandling(ExceptionEventArgs args)
            : this(null, String.IsNullOrEmpty(args.Message) ? args.Exception != null ? args.Exception.Message : String.Empty : args.Message) {

            if (args.Exception != null)
                _exception = args.Exception.ToString();
        }

        private void VisitLink(object sender, LinkLabelLinkClickedEventArgs e) {
            // Only string link data is acted on.
            String s = e.Link.LinkData as string;

            if (String.IsNullOrEmpty(s))
		        return;

            try {

                try {
                    // The client browser service comes first; only when it is not registered is
                    // the URL opened through the shell, and then only for absolute http or https
                    // URIs. Other failures, such as a malformed URI, are ignored.
                    ServiceManager.Get<IClientBrowser>().Launch(s);
                }
                catch (ServiceDoesNotExistException) {
                    Uri uri = new Uri(s, UriKind.Absolute);
                    if (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
                        System.Diagnostics.Process.Start(uri.AbsoluteUri);
                }
            }
            catch {
            }
        }

        private void Copy(object sender, EventArgs args) {
            String data = _message;
            if (!String.IsNullOrEmpty(_exception))
                data = _exception;

            try {
                // Clipboard failures are ignored, and the menu item then does nothing.
                Clipboard.SetText(data);
            }
            catch {

            }
        }

 
        private void _support_Click(object sender, EventArgs e) {
            // Declared here: the request can't be had once the dialog has been closed.
            ISupportRequest request = null;
            try {
                // If no support request can be published, the dialog stays open and nothing is
                // sent.
                request = RequestSupportDetailsEventArgs.Publish();
            }
            catch {
                return;
            }

            try {
                if (!String.IsNullOrEmpty(_exception))
                    request.ExceptionDetails = _exception;
                else
                    request.ExceptionDetails = _message;

                request.Description = _message;
            }
            catch {
            }

            // The error report task gets the filled request, and this dialog then closes.
            IUITaskContext task = new ErrorReportDlgTask(null, request);
            task.Spawn();

            Close();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        LinkLabel _details;
        Button _support;
 
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this._details = new System.Windows.Forms.LinkLabel();
			this._support = new System.Windows.Forms.Button();
			this.DialogBody.SuspendLayout();
			this.SuspendLayout();
			// 
			// DialogBody
			// 
			this.DialogBody.Controls.Add(this._details);
			this.DialogBody.Controls.Add(this._support);
			this.DialogBody.MinimumSize = new System.Drawing.Size(250, 200);
			this.DialogBody.Size = new System.Drawing.Size(464, 220);
			// 
			// _details
			// 
			this._details.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
			this._details.BackColor = System.Drawing.Color.White;
			this._details.Location = new System.Drawing.Point(10, 10);
			this._details.Name = "_details";
			this._details.Size = new System.Drawing.Size(444, 168);
			this._details.TabIndex = 1;
			// 
			// _support
			// 
			this._support.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this._support.Location = new System.Drawing.Point(346, 184);
			this._support.Name = "_support";
			this._support.Size = new System.Drawing.Size(108, 23);
			this._support.TabIndex = 26;
			this._support.TabStop = false;
			this._support.Text = "Send to Support";
			this._support.UseVisualStyleBackColor = true;
			this._support.Click += new System.EventHandler(this._support_Click);
			// 
			// ErrorHandling
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(464, 320);
			this.MinimizeBox = true;
			this.MinimumSize = new System.Drawing.Size(457, 327);
			this.Name = "ErrorHandling";
			this.ShowInTaskbar = true;
			this.DialogBody.ResumeLayout(false);
			this.ResumeLayout(false);

        }
		#endregion
    }
}
