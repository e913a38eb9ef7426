/*
 * Shows a warning dialog each time the core read-only mode handler raises OnEntering. The nested
 * monitor subscribes when it is constructed and unsubscribes on Dispose. Each dialog takes its
 * title and message from Resources, turns links in the message into clickable links, and opens a
 * clicked link with the client browser service.
 */
using PelvaVio.Client.Common.UI.Utilities;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Dialogs {
    public class ReadOnlyMode : DialogBox {
        #region ReadOnlyMonitor
        [PelvaVio.Singleton(ServiceLocation.Local, ServiceConfiguration.Instantiate | ServiceConfiguration.Manual, Priority=ServiceLoadPriority.PreEarly)]
        internal class ReadOnlyMonitor : IDisposable {
            public ReadOnlyMonitor() {
                PelvaVio.Core.ReadOnlyModeHandler.Instance.OnEntering += new EventHandler(Instance_OnEnteringReadOnly);
            }

            public void Dispose() {
                PelvaVio.Core.ReadOnlyModeHandler.Instance.OnEntering -= new EventHandler(Instance_OnEnteringReadOnly);
            }
            /// <summary>
            /// Each event starts a new thread that blocks in ShowDialog until the user closes the
            /// dialog, so the code that raised the event is not held up. Any exception is discarded
            /// so it cannot escape the thread.
            /// </summary>
            private static void Instance_OnEnteringReadOnly(object sender, EventArgs args) {
                new System.Threading.Thread(() => {
                    try { 
                    using(var dlg = new ReadOnlyMode()) {
                        dlg.ShowDialog();
                    }
                    } catch {}
                }).Start();
            }
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private LinkLabel _details;

        public ReadOnlyMode() : base(DialogHeaderStyle.Warning, DialogFooterStyle.Close) {
            string title = Resources.ReadOnlyTitle;
            string body = Resources.ReadOnlyMessage;
            InitializeComponent();
            try {
                TitleText = title;
                SubTitleText = body;
            } catch {
            }
            _details.TextAlign = ContentAlignment.TopLeft;
            _details.UseMnemonic = false;
            _details.Links.Clear();
            _details.LinkClicked += new LinkLabelLinkClickedEventHandler(VisitLink);


            if (!String.IsNullOrEmpty(title)) {
                TitleText = String.Format("{0}", title);
            }

            string detail = string.Format("{0}", body);
            // Line endings are normalized in two steps: "a\r\nb" first becomes "a\nb" and then "a"
            // + Environment.NewLine + "b", so a CRLF pair never turns into two breaks.
            detail = detail.Replace("\r", "").Replace("\n", Environment.NewLine);
            

            _details.Text = detail;
            // Parse returns the link ranges and, through the out parameter, the text the label
            // then shows. The links are added only after that text is set, and any link the label
            // rejects is skipped.
            LinkLabel.Link[] links = Hyperlinks.Parse(detail, out detail);
            _details.Text = detail;
            foreach (LinkLabel.Link l in links) {
                try {
                    _details.Links.Add(l);
                } catch { }
            }

            if (!String.IsNullOrEmpty(title)) {
                TitleText = String.Format("{0}", title);
            }

        }

        void VisitLink(object sender, LinkLabelLinkClickedEventArgs e) {
            // A link whose LinkData is missing, empty or not a string does nothing, and launch
            // failures are ignored.
            string _data = e.Link.LinkData as string;
          
            if (String.IsNullOrEmpty(_data)) {
                return;
            }

            try {
                ServiceManager.Get<Core.Utils.IClientBrowser>().Launch(_data);
            } catch { }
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

        /// <summary>
        /// The label sits 10 pixels in from the body's edges and is anchored on all sides. Its
        /// width of 444 is 464 minus two 10-pixel margins, and it grows with the body.
        /// </summary>
        private void InitializeComponent() {
            this._details = new System.Windows.Forms.LinkLabel();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // components
            // 
            this.components = new System.ComponentModel.Container();
            // 
            // _taskDialog
            // 
            this.Text = "ReadOnlyMode";
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this._details);
            this.DialogBody.MinimumSize = new System.Drawing.Size(250, 200);
            this.DialogBody.Size = new System.Drawing.Size(464, 220);
            // 
            // _details
            // 
            this._details.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._details.BackColor = System.Drawing.Color.White;
            this._details.Location = new System.Drawing.Point(10, 10);
            this._details.Name = "_details";
            this._details.Size = new System.Drawing.Size(444, 168);
            this._details.TabIndex = 1;
            // 
            // _taskDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 320);
            this.MinimizeBox = true;
            this.MinimumSize = new System.Drawing.Size(457, 327);
            this.Name = "ReadOnlyMode";
            this.ShowInTaskbar = true;
            this.DialogBody.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
