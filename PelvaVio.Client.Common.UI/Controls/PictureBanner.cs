/*
 * Shows a banner with a bold title line above a message area, and either part may carry embedded
 * hyperlinks. Text and Description pass their input through Hyperlinks.Parse, which returns the
 * text to display and the link ranges to attach. A click on a link in either label is forwarded
 * through the public LinkClicked delegate, which starts out holding VisitLink. By default, then,
 * the link's data goes to the registered IClientBrowser service. Setting a background image locks
 * the control's height to that image.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.Common.UI.Utilities;
using Hyperlinks = PelvaVio.Client.Common.UI.Utilities.Hyperlinks;

namespace PelvaVio.Client.Common.UI.Controls
{
    /// <summary>
    /// Replacement for the banner control supplied by the MS User Experience Pack
    /// </summary>
    public class PictureBanner : UserControl
    {
        #region Fields

        /// <summary>
        /// This is a public delegate field, not an event, so callers can add handlers. Assigning to
        /// it replaces VisitLink and drops the default browser launch.
        /// </summary>
        public LinkLabelLinkClickedEventHandler LinkClicked;

        private IContainer components;
        private LinkLabel _title;
        private LinkLabel _message;

        #endregion Fields

        #region Constructors / Finalizers

        public PictureBanner()
        {
            InitializeComponent();
            LinkClicked += VisitLink;

            // Clears the single whole-text link a LinkLabel starts with, so only parsed links are
            // clickable.
            _title.Links.Clear();
            _title.LinkClicked += _LinkClicked;

            _message.Links.Clear();
            _message.LinkClicked += _LinkClicked;

            _title.Font = new Font(_title.Font, FontStyle.Bold);
        }

        #endregion Constructors / Finalizers

        #region Methods

        private void _LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Forwarding is skipped when the delegate is null or the click carries no link.
            if (e != null && e.Link != null && LinkClicked != null)
            {
                LinkClicked(sender, e);
            }
        }

        private void VisitLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only string link data is launched. Other data or an empty string ends the click
            // quietly, and so does any exception from the service lookup or the launch.
            string hyperlink = e.Link.LinkData as String;
            if (String.IsNullOrEmpty(hyperlink))
            {
                return;
            }

            try
            {
                ServiceManager.Get<PelvaVio.Core.Utils.IClientBrowser>().Launch(hyperlink);
            }
            catch
            {
            }
        }

        #endregion Methods

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get
            {
                return _title.Text;
            }
            set
            {
                SetLinkText(_title, value);
            }
        }

        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public String Description
        {
            get
            {
                return _message.Text;
            }
            set
            {
                SetLinkText(_message, value);
            }
        }

        /// <summary>
        /// Sets the text of the specified LinkLabel control supplying embedded hyperlinks
        /// </summary>
        /// <param name="label"></param>
        /// <param name="message"></param>
        private void SetLinkText(LinkLabel label, String message)
        {
            // Clear the links
            label.Links.Clear();
            // Old links are removed before the text changes, and a null message becomes empty so
            // Parse always receives a string.
            label.Text = String.Empty;
            if (message == null)
            {
                message = String.Empty;
            }

            // Parse the message text looking for hyperlinks
            string hyperlinkMessageText;
            LinkLabel.Link[] links =
                PelvaVio.Client.Common.UI.Utilities.Hyperlinks.Parse(message, out hyperlinkMessageText);

            // Set the modified text back
            label.Text = hyperlinkMessageText;

            // Add the hyperlinks
            foreach (LinkLabel.Link link in links)
            {
                // Each link is added inside its own try, so a link that Links.Add rejects, such as
                // one overlapping an earlier link, is skipped without losing the rest.
                try
                {
                    label.Links.Add(link);
                }
                catch
                {
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
                // A null image leaves the size limits unchanged. Otherwise the height is pinned to
                // the image, so a 48-pixel image gives a 48-pixel-high banner at least 50 wide.
                if (value != null)
                {
                    this.MinimumSize = new Size(50, value.Height);
                    this.MaximumSize = new Size(Int16.MaxValue, value.Height);
                    this.Height = value.Height;
                }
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
        /// The message is added before the title, so the top-docked title is laid out first and the
        /// message fills the remaining space. The left padding of 60 keeps both labels out of the
        /// leftmost 60 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this._title = new LinkLabel();
            this._message = new LinkLabel();
            this.SuspendLayout();
            // 
            // _title
            // 
            this._title.BackColor = Color.Transparent;
            this._title.Dock = DockStyle.Top;
            this._title.Location = new Point(60, 3);
            this._title.Name = "_title";
            this._title.Size = new Size(333, 16);
            this._title.TabIndex = 0;
            this._title.Text = "Message";
            this._title.UseMnemonic = false;
            // 
            // _message
            // 
            this._message.BackColor = Color.Transparent;
            this._message.Dock = DockStyle.Fill;
            this._message.Location = new Point(60, 19);
            this._message.Name = "_message";
            this._message.Size = new Size(333, 33);
            this._message.TabIndex = 1;
            this._message.TextAlign = ContentAlignment.MiddleLeft;
            this._message.UseMnemonic = false;
            // 
            // PictureBanner
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this._message);
            this.Controls.Add(this._title);
            this.Name = "PictureBanner";
            this.Padding = new Padding(60, 3, 10, 3);
            this.Size = new Size(403, 55);
            this.ResumeLayout(false);
        }
    }
}
