/*
 * Shows one transfer as a row and redraws it from whatever TransferDetails is passed to
 * UpdateStatus. The constructor builds the controls, hooks painting and the pause link, then calls
 * UpdateStatus, so _details is set before any link can be clicked. UpdateStatus turns the
 * transfer's state and Progress into the name, status text, bar value, pause text and visibility,
 * cancel availability and row colour. The pause and cancel links send their actions back to the
 * TransferDetails that UpdateStatus received last.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Events;


namespace PelvaVio.Client.DownloadManager.UI.Panels
{
    /// <summary>
    /// One row per transfer: the name on top, the bar and status text below, and pause and cancel
    /// links on the right. Rows dock to the top of the list.
    /// </summary>
    public class TaskDisplayPanel : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Overwritten on each UpdateStatus call and never cleared, so a reused row sends pause,
        /// resume and cancel to the newest transfer it was given.
        /// </summary>
        private TransferDetails _details;

        #region [ Constructors ]
        public TaskDisplayPanel(TransferDetails t)
        {
            InitializeComponent();
            this.Paint += new PaintEventHandler(TaskDisplayPanel_Paint);
            this.Dock = System.Windows.Forms.DockStyle.Top;
            // The pause link stays hidden until UpdateStatus finds an unfinished transfer that can
            // pause and resume.
            _pause.Visible = false;
            _pause.Click += new EventHandler(_pause_Click);
            // Runs last, so the pause link's visibility and text already reflect t before the row
            // is first shown.
            UpdateStatus(t);
        }


        #endregion


        /// <summary>
        /// The link's current text picks the action, so UpdateStatus must set that text before the
        /// link can be clicked.
        /// </summary>
        private void _pause_Click(object sender, EventArgs e)
        {
            // Any text other than Resources.Pause counts as Resume.
            if (_pause.Text.Equals(Resources.Pause))
                _details.Pause();
            else
                _details.Resume();
        }

        #region [ Paint ]

        /// <summary>
        /// Draws a light grey rule along the top edge to separate stacked rows. Drawing errors are
        /// swallowed so painting never throws.
        /// </summary>
        private void TaskDisplayPanel_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                using (System.Drawing.Pen p = new System.Drawing.Pen(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(224, 224, 224))))
                {
                    // Draws at y 0 across the full client width, so the rule sits on each row's
                    // top pixel row.
                    e.Graphics.DrawLine(p, 0, 0, this.ClientRectangle.Width, 0);
                }
            }
            catch
            {
            }
        }

        #endregion


        #region [ UI Events ]

        private void _cancel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // There is no state check here. While UpdateStatus has disabled _cancel, or the whole
            // row, the link cannot raise this event.
            _details.Cancel();
        }

        #endregion


        #region [ Method Implementations ]

        /// <summary>
        /// Each call recomputes the row from t, except the background colour and enabled state,
        /// which only some states change.
        /// </summary>
        public void UpdateStatus(TransferDetails t)
        {
            _details = t;
            // Cancel is enabled only while the transfer is paused, active or failed.
            _cancel.Enabled = t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Paused ||
                t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Active ||
                t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Failed;
            
            int progress = 0;
            string statusDesc = t.StatusDescription;
            // This check comes after _details and _cancel.Enabled are set. A disposed row still
            // records t, but its text, bar and colours are left alone.
            if (this.IsDisposed)
                return;

            Core.Threading.Interfaces.ProgressDetail pd = t.Progress;
            // For example, Current 30 of Max 120 gives 25.0, shown as 25%. The int cast truncates,
            // so 99.9 becomes 99.
            double percentage = ((double)pd.Current / (double)pd.Max);
            percentage *= 100.0;
            // A negative Current gives a negative progress. Like a value of 100 or more, it skips
            // the progress branch.
            progress = (int)percentage;

            bool showTerminationMessage = false;

            // Only failed downloads get the terminal text. A failed upload keeps its own
            // description and can still take the progress branch.
            if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Failed && t.TransferType == Client.Common.Interfaces.Events.TransferType.Download)
            {
                statusDesc = Resources.TaskFailed;
                showTerminationMessage = true;
            }
            else if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Cancelled)
            {
                statusDesc = Resources.TaskCancelled;
                showTerminationMessage = true;
            }
            else if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Complete)
            {
                statusDesc = Resources.TaskComplete;
                showTerminationMessage = true;
            }

            _name.Text = t.DisplayName;
            // In a terminal state, the bar and the pause link are hidden if the bar is showing.
            if (showTerminationMessage && _progress.Visible)
            {
                _progress.Visible = false;
                _pause.Visible = false;
            }
            else  if (progress >= 0 && progress < 100)
            {
                if (t.State != PelvaVio.Client.Common.Interfaces.TransferStatusStates.Failed && t.CanPauseResume)
                    _pause.Visible = true;
                else
                    _pause.Visible = false;

                // For Failed, neither branch runs, so the link keeps its previous text. The link
                // is hidden above in that case.
                if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Paused)
                    _pause.Text = Resources.Resume;
                else if (t.State != PelvaVio.Client.Common.Interfaces.TransferStatusStates.Failed)
                    _pause.Text = Resources.Pause;
                // A description of X at progress 25 becomes "X (25%)".
                statusDesc = String.Format("{0} ({1}%)", statusDesc, progress);
                // The range is set before Value, and progress is 0 to 99 in this branch, so the
                // assignment stays within range.
                _progress.Minimum = 0;
                _progress.Maximum = 100;
                _progress.Value = progress;
                if (_progress.Visible == false)
                    _progress.Visible = true;
            }
            else
            {
                // At 100% or more, the bar and the pause link are hidden.
                if (_progress.Visible)
                {
                    _progress.Visible = false;
                    _pause.Visible = false;
                }
            }
            // Set after the branches, so the percentage suffix or the terminal text is what
            // appears.
            _message.Text = statusDesc;


            // Colour and enabled state change only for failed, paused, complete and cancelled.
            // Other states keep whatever was set before.
            if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Failed)
            {
                this.BackColor = System.Drawing.Color.FromArgb(255, 204, 204);   // ALERT
                this.Enabled = true;
            }
            else if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Paused)
            {
                this.BackColor = System.Drawing.Color.FromArgb(255, 255, 204);   // WARNING
                this.Enabled = true;
            }
            else if (t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Complete ||
                t.State == PelvaVio.Client.Common.Interfaces.TransferStatusStates.Cancelled)
            {
                this.BackColor = System.Drawing.Color.Transparent;
                // Disabling a finished row also disables its pause and cancel links.
                this.Enabled = false;
            }

        }

        #endregion

        #region [ Artifacts from Designer ]

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// components is never assigned in this class, so only base.Dispose does any work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label _message;
        private System.Windows.Forms.Label _name;
        private System.Windows.Forms.LinkLabel _cancel;
        private System.Windows.Forms.ProgressBar _progress;
        private System.Windows.Forms.LinkLabel _pause;
        /// <summary>
        /// Holds the pause and cancel links in a fixed-width column on the right edge.
        /// </summary>
        private System.Windows.Forms.Panel rightPanel;

        /// <summary>
        /// Docking is applied in reverse order of Controls.Add. rightPanel takes the right edge
        /// first, _name and _message take the top and bottom strips, and _progress fills the space
        /// left between them, inset by the 10-pixel side padding.
        /// </summary>
        private void InitializeComponent()
        {
            this._message = new System.Windows.Forms.Label();
            this._name = new System.Windows.Forms.Label();
            this._cancel = new System.Windows.Forms.LinkLabel();
            this._progress = new System.Windows.Forms.ProgressBar();
            this._pause = new System.Windows.Forms.LinkLabel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _message
            // 
            this._message.BackColor = System.Drawing.Color.Transparent;
            this._message.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._message.Location = new System.Drawing.Point(10, 36);
            this._message.Name = "_message";
            this._message.Size = new System.Drawing.Size(388, 20);
            this._message.TabIndex = 0;
            this._message.Text = "[Type/Status]";
            this._message.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _name
            // 
            this._name.BackColor = System.Drawing.Color.Transparent;
            this._name.Dock = System.Windows.Forms.DockStyle.Top;
            this._name.Location = new System.Drawing.Point(10, 0);
            this._name.Name = "_name";
            this._name.Size = new System.Drawing.Size(388, 20);
            this._name.TabIndex = 1;
            this._name.Text = "[Task Name]";
            this._name.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // _cancel
            // 
            this._cancel.BackColor = System.Drawing.Color.Transparent;
            this._cancel.Location = new System.Drawing.Point(0, 20);
            this._cancel.Name = "_cancel";
            this._cancel.Size = new System.Drawing.Size(50, 13);
            this._cancel.TabIndex = 2;
            this._cancel.TabStop = true;
            this._cancel.Text = "Cancel";
            this._cancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this._cancel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._cancel_LinkClicked);
            // 
            // _progress
            // 
            this._progress.Dock = System.Windows.Forms.DockStyle.Fill;
            this._progress.Location = new System.Drawing.Point(10, 20);
            this._progress.Name = "_progress";
            this._progress.Size = new System.Drawing.Size(388, 16);
            this._progress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._progress.TabIndex = 3;
            this._progress.Visible = false;
            // 
            // _pause
            // 
            this._pause.AutoSize = true;
            this._pause.Location = new System.Drawing.Point(6, 36);
            this._pause.Name = "_pause";
            this._pause.Size = new System.Drawing.Size(37, 13);
            this._pause.TabIndex = 4;
            this._pause.TabStop = true;
            this._pause.Text = "Pause";
            this._pause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this._pause);
            this.rightPanel.Controls.Add(this._cancel);
            this.rightPanel.BackColor = System.Drawing.Color.Transparent;
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Location = new System.Drawing.Point(398, 0);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(53, 56);
            this.rightPanel.TabIndex = 5;
            // 
            // TaskDisplayPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._progress);
            this.Controls.Add(this._message);
            this.Controls.Add(this._name);
            this.Controls.Add(this.rightPanel);
            this.Name = "TaskDisplayPanel";
            this.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.Size = new System.Drawing.Size(461, 56);
            this.rightPanel.ResumeLayout(false);
            this.rightPanel.PerformLayout();
            this.ResumeLayout(false);

        }


        #endregion

    }
}
