/*
 * A dialog that reports an update's outcome. With no error, it shows the updater's version in the
 * subtitle and its explanation text; with an exception, it switches to the error subtitle, a
 * warning image and the exception message. When built with an updater, closing the form calls
 * Clear on it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Artwork;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Core;
using BelnoRen.Exceptions;

namespace PelvaVio.Client.Updater
{
    public class Status : BaseForm
    {
        private IUpdater _updater;
        private Exception _error;

        private IContainer components;
        private TextBox explanationTextBox;
        private Button button1;

        /// <summary>
        /// Sets up only the base dialog and its controls; the text, help topic and event handlers
        /// come from the two-argument constructor.
        /// </summary>
        public Status() : base(DialogHeaderStyle.Default, DialogFooterStyle.Close)
        {
            this.Text = Resources.StatusText;
            this.TitleText = Resources.StatusTitleText;
            this.HeaderImage = ClientArtwork.about_48;
            InitializeComponent();
        }

        public Status(IUpdater updater, Exception error)
            : this()
        {
            _updater = updater;
            _error = error;
            HelpTopic = Resources.StatusHelpTopic;
            if (_error == null)
            {
                this.SubTitleText = Resources.StatusSubTitleText(_updater.Version);
                // The bare \n line breaks in Explanation become \r\n, which a multiline TextBox
                // needs to show separate lines.
                this.explanationTextBox.Text = _updater.Explanation.Replace("\n", "\r\n");
            }
            else
            {
                this.SubTitleText = Resources.StatusSubTitleTextError;
                this.HeaderImage = ClientArtwork.warning_48;
                this.explanationTextBox.Dock = DockStyle.Fill;
                this.explanationTextBox.Text = _error.Message;
            }
            this.FormClosing += new FormClosingEventHandler(Status_FormClosing);
            this.CancelButton.Click += new EventHandler(CancelButton_Click);
            this.Shown += new EventHandler(Status_Shown);
        }

        private void Status_Shown(object sender, EventArgs e)
        {
            this.CancelButton.Focus();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Clear runs on every close of the form, including the Cancel button path, which calls
        /// Close.
        /// </summary>
        private void Status_FormClosing(object sender, FormClosingEventArgs e)
        {
            _updater.Clear();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                string address = Resources.WhatsNewLink;
                Uri u = new Uri(address, UriKind.Absolute);
                // Only absolute http or https addresses are opened through the shell; anything
                // else is ignored, and a malformed address makes Uri throw into the error handler.
                if (u.Scheme == "http" || u.Scheme == "https")
                {
                    Process.Start(u.AbsoluteUri);
                }
            }
            catch (Exception er)
            {
                ExceptionHandling.Instance.OnError(er);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the body: a read-only multiline text box that fills it, plus a hidden
        /// release-notes button.
        /// </summary>
        private void InitializeComponent()
        {
            this.explanationTextBox = new TextBox();
            this.button1 = new Button();
            this.DialogBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // DialogBody
            // 
            this.DialogBody.Controls.Add(this.button1);
            this.DialogBody.Controls.Add(this.explanationTextBox);
            this.DialogBody.Size = new Size(503, 241);
            // 
            // explanationTextBox
            // 
            this.explanationTextBox.Dock = DockStyle.Fill;
            this.explanationTextBox.Location = new Point(10, 10);
            this.explanationTextBox.Multiline = true;
            this.explanationTextBox.Name = "explanationTextBox";
            this.explanationTextBox.ReadOnly = true;
            this.explanationTextBox.Size = new Size(483, 221);
            this.explanationTextBox.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new Point(13, 174);
            this.button1.Name = "button1";
            this.button1.Size = new Size(142, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "&View Release Notes";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // Status
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(503, 301);
            this.Name = "Status";
            this.Text = "Update complete - BelnoRen";
            this.DialogBody.ResumeLayout(false);
            this.DialogBody.PerformLayout();
            this.ResumeLayout(false);
        }
    }

}
