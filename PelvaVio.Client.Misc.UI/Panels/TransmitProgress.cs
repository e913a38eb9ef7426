/*
 * Shows a caption above a progress bar, which SetProgress moves to a position out of a given
 * total.
 */
using System.Windows.Forms;

namespace PelvaVio.Client.Misc.UI.Panels
{
    /// <summary>
    /// Progress bar shown while a support request is sent.
    /// </summary>
    public class TransmitProgress : UserControl
    {
        private readonly ProgressBar _bar;

        public TransmitProgress()
        {
            Height = 40;
            _bar = new ProgressBar { Dock = DockStyle.Bottom, Height = 20 };
            Controls.Add(_bar);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = "Sending to BelnoRen Support..." });
        }

        public void SetProgress(int current, int max)
        {
            // A max of zero or less becomes 1, and current is clamped into 0..Maximum so the bar
            // never throws: SetProgress(7, 5) shows a full bar and SetProgress(-2, 0) an empty
            // one.
            _bar.Maximum = max > 0 ? max : 1;
            _bar.Value = System.Math.Max(0, System.Math.Min(current, _bar.Maximum));
            // Repaints at once, so the new position shows before the message loop next runs.
            _bar.Update();
        }
    }
}
