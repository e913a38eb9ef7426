/*
 * Shows a fixed-height row with a caption docked on the left and a link label filling the rest,
 * and treats the link's whole text as one URL. A left click on the link, or the Open URL menu
 * item, passes that text to Process.Start, and Copy URL puts it on the clipboard. Exceptions from
 * either action are caught and dropped, so no failure is reported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Controls
{
    public class NameAndHyperlink : UserControl
    {
        #region Fields

        private IContainer components;
        private System.Windows.Forms.Label _label;
        private LinkLabel _value;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem copyURLToolStripMenuItem;
        private ToolStripMenuItem openURLToolStripMenuItem;

        #endregion Fields

        #region Constructors

        public NameAndHyperlink()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The caption is docked left, so its width decides where the link text starts; the
        /// designer default is 150.
        /// </summary>
        public int LabelSize
        {
            get
            {
                return this._label.Width;
            }
            set
            {
                this._label.Width = value;
            }
        }

        public String Label
        {
            get
            {
                return this._label.Text;
            }
            set
            {
                this._label.Text = value;
            }
        }

        /// <summary>
        /// Both menu actions and a left click use this whole text, not just one marked range within
        /// it.
        /// </summary>
        public String Value
        {
            get
            {
                return _value.Text;
            }
            set
            {
                _value.Text = value;
            }
        }

        #endregion Properties

        #region Methods

        public void SetTextWidth(int width)
        {
            _value.Width = width;
        }

        public void SetTextHeight(int height)
        {
            _value.Height = height;
        }

        public void SetTextDockStyle(DockStyle dockStyle)
        {
            _value.Dock = dockStyle;
        }

        public Control ValueControl
        {
            get
            {
                return _value;
            }
        }

        #endregion Methods

        #region Event Handlers

        private void copyURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText(Value);
            }
            catch
            {
            }
        }

        private void openURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Value);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the left button opens the URL; other buttons do nothing in this handler.
        /// </summary>
        private void _value_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                openURLToolStripMenuItem_Click(sender, e);
            }
        }

        #endregion Event Handlers

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The value label is added to Controls before the caption, so it is docked last and fills
        /// whatever the left-docked caption leaves. The fixed height of 21 is 4 padding on top, 13
        /// for the labels and 4 padding below.
        /// </summary>
        private void InitializeComponent()
        {
            this._label = new System.Windows.Forms.Label();
            this._value = new LinkLabel();
            this.contextMenuStrip1 = new ContextMenuStrip();
            this.copyURLToolStripMenuItem = new ToolStripMenuItem();
            this.openURLToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _label
            // 
            this._label.Dock = DockStyle.Left;
            this._label.Location = new Point(0, 4);
            this._label.Name = "_label";
            this._label.Size = new Size(150, 13);
            this._label.TabIndex = 0;
            this._label.Text = "Label";
            this._label.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // _value
            // 
            this._value.AutoEllipsis = true;
            this._value.BackColor = Color.Transparent;
            this._value.ContextMenuStrip = this.contextMenuStrip1;
            this._value.Dock = DockStyle.Fill;
            this._value.Location = new Point(150, 4);
            this._value.Name = "_value";
            this._value.Size = new Size(398, 13);
            this._value.TabIndex = 1;
            this._value.TabStop = true;
            this._value.Text = "Test";
            this._value.TextAlign = ContentAlignment.MiddleLeft;
            this._value.LinkClicked += new LinkLabelLinkClickedEventHandler(this._value_LinkClicked);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.copyURLToolStripMenuItem,
                this.openURLToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(171, 48);
            // 
            // copyURLToolStripMenuItem
            // 
            this.copyURLToolStripMenuItem.Name = "copyURLToolStripMenuItem";
            this.copyURLToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.C;
            this.copyURLToolStripMenuItem.Size = new Size(170, 22);
            this.copyURLToolStripMenuItem.Text = "&Copy URL";
            this.copyURLToolStripMenuItem.Click += new EventHandler(this.copyURLToolStripMenuItem_Click);
            // 
            // openURLToolStripMenuItem
            // 
            this.openURLToolStripMenuItem.Name = "openURLToolStripMenuItem";
            this.openURLToolStripMenuItem.ShortcutKeys = Keys.Control | Keys.O;
            this.openURLToolStripMenuItem.Size = new Size(170, 22);
            this.openURLToolStripMenuItem.Text = "&Open URL";
            this.openURLToolStripMenuItem.Click += new EventHandler(this.openURLToolStripMenuItem_Click);
            // 
            // NameAndHyperlink
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._value);
            this.Controls.Add(this._label);
            this.MaximumSize = new Size(999999, 21);
            this.MinimumSize = new Size(100, 21);
            this.Name = "NameAndHyperlink";
            this.Padding = new Padding(0, 4, 0, 4);
            this.Size = new Size(548, 21);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
