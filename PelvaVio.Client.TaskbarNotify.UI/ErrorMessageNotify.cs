/*
 * Builds an error-styled taskbar popup with a bold title label and a message label beneath it.
 * Construction lays out the labels and hooks the Shown event, whose handler sets the mouse-over
 * behaviour and starts the base popup display.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelvaVio.Client.TaskbarNotify.UI
{
    /// <summary>
    /// Shows an error title and message in a taskbar notification popup.
    /// </summary>
    public class ErrorMessageNotify : TaskbarNotifier
    {
        private IContainer components;
        private Label _title;
        private Label _message;

        public ErrorMessageNotify(string title)
            : base(Style.Error)
        {
            InitializeComponent();
            Shown += Notify_Load;
            _title.Font = new Font(_title.Font, FontStyle.Bold);
            _title.Text = title;
        }

        /// <summary>
        /// Chains to the title-only constructor, so the layout, the bold title and the Shown
        /// handler exist before the message text is set.
        /// </summary>
        public ErrorMessageNotify(string title, string message)
            : this(title)
        {
            _message.Text = message;
        }

        private void Notify_Load(object sender, EventArgs e)
        {
            KeepVisibleOnMousOver = false;
            ReShowOnMouseOver = true;
            // Empty strings go to the base Show, so the visible text comes from the two labels.
            Show("", "", 500, 3000, 500);
            Activate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _title = new Label();
            _message = new Label();
            SuspendLayout();
            // 
            // _title
            // 
            _title.BackColor = Color.Transparent;
            _title.Location = new Point(15, 15);
            _title.Name = "_title";
            _title.Size = new Size(220, 29);
            _title.TabIndex = 0;
            // 
            // _message
            // 
            _message.BackColor = Color.Transparent;
            _message.Location = new Point(15, 44);
            _message.Name = "_message";
            _message.Size = new Size(220, 66);
            _message.TabIndex = 0;
            // 
            // ShutdownCancelNotify
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(310, 125);
            Controls.Add(_message);
            Controls.Add(_title);
            Location = new Point(0, 0);
            Name = "ShutdownCancelNotify";
            Text = "ShutdownCancelNotify";
            ResumeLayout(false);
        }
    }
}
