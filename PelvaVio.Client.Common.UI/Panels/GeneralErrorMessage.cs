/*
 * Shows a failure as a wizard page: a bold dark-red message above a read-only, scrollable box with
 * the details. Its IWizardPanel answers make the page a dead end. The user can go back or cancel,
 * but cannot go forward or return to it later.
 */
namespace PelvaVio.Client.Common.UI.Panels
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using PelvaVio.Client.Common.UI.Dialogs;

    /// <summary>
    /// The wizard page shown when a page failed: the message and its details. It is the last
    /// page: Previous goes back, Next is hidden and Cancel closes the wizard.
    /// </summary>
    public class GeneralErrorMessage : UserControl, IWizardPanel
    {
        private readonly Label _message;
        private readonly TextBox _details;

        public event EventHandler ValidationChanged;

        /// <summary>
        /// A null error gives empty details. Otherwise the details are the exception's ToString
        /// text, which includes its type, message and stack trace.
        /// </summary>
        public GeneralErrorMessage(string message, Exception error)
            : this(message, error == null ? string.Empty : error.ToString())
        {
        }

        public GeneralErrorMessage(WizardDialog owner, string message, string details)
            : this(message, details)
        {
        }

        private GeneralErrorMessage(string message, string details)
        {
            // With UseMnemonic off, an ampersand in the message shows as written.
            _message = new Label { Dock = DockStyle.Top, Height = 48, Font = new Font("Tahoma", 9.75F, FontStyle.Bold), ForeColor = Color.DarkRed, Text = message, UseMnemonic = false };
            _details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = details ?? string.Empty };
            // The Fill box is added before the Top label, so the label takes its 48-pixel strip
            // first and the box fills the rest.
            Controls.Add(_details);
            Controls.Add(_message);
            Dock = DockStyle.Fill;
        }

        public Control CreatePanel()
        {
            return this;
        }

        public void OnShown()
        {
            // Raising ValidationChanged on show lets a listener read this page's answers again.
            if (ValidationChanged != null)
                ValidationChanged(this, EventArgs.Empty);
        }

        public bool CanRevisit()
        {
            return false;
        }

        public bool CanMovePrev()
        {
            return true;
        }

        public bool CanMoveNext(ref string text)
        {
            return false;
        }

        public bool OnMoveNext(out IWizardPanel nextPanel)
        {
            nextPanel = null;
            return false;
        }

        public bool CanCancel()
        {
            return true;
        }

        /// <summary>
        /// Leaves e as given, so this page never holds back a cancel.
        /// </summary>
        public void OnCancel(CancelEventArgs e)
        {
        }
    }
}
