namespace PelvaVio.Client.Common.UI.Panels
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Footer strip with an OK and a Cancel button for plain forms; SetButtons makes them the
    /// form's accept and cancel buttons.
    /// </summary>
    public class DialogFooter : Panel
    {
        private readonly Button _ok;
        private readonly Button _cancel;

        public DialogFooter()
        {
            _cancel = new Button { Text = "Cancel", Size = new Size(75, 23), DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, UseVisualStyleBackColor = true, TabIndex = 1 };
            _ok = new Button { Text = "OK", Size = new Size(75, 23), DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, UseVisualStyleBackColor = true, TabIndex = 0 };
            Size = new Size(300, 40);
            _cancel.Location = new Point(Width - 87, 9);
            _ok.Location = new Point(Width - 168, 9);
            Controls.Add(_ok);
            Controls.Add(_cancel);
        }

        /// <summary>
        /// Makes the footer's OK and Cancel buttons the accept and cancel buttons of form.
        /// </summary>
        public void SetButtons(Form form)
        {
            form.AcceptButton = _ok;
            form.CancelButton = _cancel;
        }
    }
}
