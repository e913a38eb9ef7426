namespace PelvaVio.Client.Common.UI.Dialogs
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A small borderless window with one line of text, shown while a short piece of work runs:
    /// <c>using (QuickStatusMessage.Show(owner, "Working...")) { ... }</c>. Disposing closes it.
    /// </summary>
    public class QuickStatusMessage : Form
    {
        private QuickStatusMessage(string message)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            Font = new Font("Tahoma", 8.25F);
            BackColor = Color.White;
            Controls.Add(new Label { Text = message, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, UseMnemonic = false });
            ClientSize = new Size(Math.Max(260, TextRenderer.MeasureText(message, Font).Width + 40), 60);
        }

        /// <summary>
        /// Shows message over owner (the screen's centre when owner is null) and returns the window;
        /// dispose it when the work is done.
        /// </summary>
        public static IDisposable Show(IWin32Window owner, string message)
        {
            var form = new QuickStatusMessage(message);
            Control parent = owner as Control;
            if (parent != null && parent.IsHandleCreated)
            {
                Rectangle bounds = parent.RectangleToScreen(parent.ClientRectangle);
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(bounds.Left + (bounds.Width - form.Width) / 2, bounds.Top + (bounds.Height - form.Height) / 2);
            }
            form.Show();
            form.Refresh();
            return form;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Visible)
                Hide();
            base.Dispose(disposing);
        }
    }
}
