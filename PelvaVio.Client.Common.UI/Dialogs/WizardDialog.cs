/*
 * Hosts a sequence of IWizardPanel pages in the dialog body and drives the Next, Previous and
 * Cancel buttons from whichever panel is current. Next asks the current panel for its successor
 * through OnMoveNext and raises ShowNextPage, whose handlers may cancel the move; ShowPanel then
 * swaps the panel's control into the body and pushes the old panel onto a history stack if it
 * allows revisiting. Previous pops that stack, and a null successor closes the dialog with OK.
 * Each panel's ValidationChanged event refreshes the button states. While the dialog is shown it
 * subscribes to the event broker so the current panel can veto an application shutdown.
 */
namespace PelvaVio.Client.Common.UI.Dialogs
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using BelnoRen.Client;
    using PelvaVio.Client.Common.Interfaces.Events;
    using PelvaVio.Core.EventBroker;
    using PelvaVio.Client.Common.UI.Panels;

    public class WizardDialog : DialogBox
    {
        private readonly Button CancelBtn;
        private readonly Button NextBtn;
        private readonly Button PrevBtn;
        /// <summary>
        /// Back history for Previous; it holds only panels whose CanRevisit returned true when they
        /// were left.
        /// </summary>
        private readonly Stack<IWizardPanel> _previousPanels;

        private IWizardPanel _currentPanel;
        /// <summary>
        /// Control returned by the current panel's CreatePanel; it is the one child this class adds
        /// to DialogBody and removes again.
        /// </summary>
        private Control _currentControl;

        private IContainer components;

        public event EventHandler<CancelEventArgs> ShowNextPage;
        public event EventHandler<CancelEventArgs> ShowPrevPage;

        public Button PreviousButton
        {
            get
            {
                return PrevBtn;
            }
        }

        public Button NextButton
        {
            get
            {
                return NextBtn;
            }
        }

        /// <summary>The wizard's own Cancel button (the footer of DialogBox has none here).</summary>
        public new Button CancelButton
        {
            get
            {
                return CancelBtn;
            }
        }

        public WizardDialog()
            : base(DialogHeaderStyle.Default, DialogFooterStyle.Empty)
        {
            InitializeComponent();

            ShowInTaskbar = true;
            MinimizeBox = MaximizeBox = true;

            _previousPanels = new Stack<IWizardPanel>();

            // Tab order runs from 20 in the order the buttons are created: Cancel gets 20, Next 21
            // and Previous 22.
            int tabIndex = 20;
            // The locations below are laid out for a 640-pixel footer; the right anchor keeps them
            // at the right edge when the footer takes the dialog's width (it is narrower until then).
            this.DialogButtonPanel.Width = 640;
            this.DialogButtonPanel.Controls.AddRange(new Control[] 
            { 
                this.CancelBtn = new Button
                {
                    UseVisualStyleBackColor = true,
                    DialogResult = DialogResult.Cancel,
                    Anchor = AnchorStyles.Right,
                    Location = new System.Drawing.Point(551, 13),
                    Size = new System.Drawing.Size(75, 23),
                    TabIndex = tabIndex++,
                    Text = "Cancel"
                },
                this.NextBtn = new Button
                {
                    UseVisualStyleBackColor = true,
                    Anchor = AnchorStyles.Right,
                    Location = new System.Drawing.Point(451, 13),
                    Size = new System.Drawing.Size(75, 23),
                    TabIndex = tabIndex++,
                    Text = "Next >",
                    Enabled = false
                },
                this.PrevBtn = new Button
                {
                    UseVisualStyleBackColor = true,
                    Anchor = AnchorStyles.Right,
                    Location = new System.Drawing.Point(371, 13),
                    Size = new System.Drawing.Size(75, 23),
                    TabIndex = tabIndex++,
                    Text = "< Previous",
                    Enabled = false
                }
            });

            this.NextBtn.Click += new System.EventHandler(this.OnShowNextPage);
            this.PrevBtn.Click += new System.EventHandler(this.OnShowPrevPage);

            // Enter activates Next and Escape activates Cancel; Cancel's DialogResult.Cancel is
            // what OnFormClosing checks before letting the current panel veto the close.
            base.AcceptButton = this.NextBtn;
            base.CancelButton = this.CancelBtn;
        }

        public void ShowPanel(IWizardPanel panel)
        {
            ShowPanel(panel, true);
        }

        private void ShowPanel(IWizardPanel panel, bool addToPrev)
        {
            // A null panel means the wizard has finished, so the dialog closes with OK; this is
            // how OnShowNextPage ends the wizard.
            if (panel == null)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            SuspendLayout();
            try
            {
                // This is true when the panel being shown is the current one, as on a logon retry;
                // the next step then keeps the panel from being pushed onto its own history.
                bool changingToAnotherPanel = object.ReferenceEquals(_currentPanel, panel);

                if (_currentPanel != null && _currentControl != null)
                {
                    addToPrev = addToPrev && !changingToAnotherPanel;

                    // The outgoing panel is unsubscribed before it is replaced, so its later
                    // validation events cannot change the buttons for the new panel.
                    _currentPanel.ValidationChanged -= this.PanelValidationChanged;
                    _currentControl.Visible = false;
                    DialogBody.Controls.Remove(_currentControl);
                    if (addToPrev && _currentPanel.CanRevisit())
                    {
                        _previousPanels.Push(_currentPanel);
                    }
                    _currentControl = null;
                    _currentPanel = null;
                }

                _currentPanel = panel;
                _currentPanel.ValidationChanged += this.PanelValidationChanged;
                // CreatePanel is called every time a panel is shown, so a page reached again with
                // Previous or Retry builds a new control.
                _currentControl = _currentPanel.CreatePanel();
                DialogBody.Controls.Add(_currentControl);

                _currentControl.Dock = DockStyle.Fill;
                _currentControl.Visible = true;

                // Sets the button states for the new panel at once, without waiting for it to
                // raise ValidationChanged.
                PanelValidationChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Failures are shown as a GeneralErrorMessage panel. If that error panel fails as
                // well, it is not replaced again, which prevents endless recursion.
                if (_currentPanel == null || !(_currentPanel is GeneralErrorMessage))
                {
                    ShowPanel(new GeneralErrorMessage(ex.Message, ex));
                    // The nested ShowPanel has already called OnShown for the error panel, so
                    // returning here stops a second call; the finally block still resumes layout
                    // first.
                    return;
                }
            }
            finally
            {
                Invalidate(true);
                ResumeLayout(true);
                Update();
            }
            // OnShown runs only after layout has resumed and the control is painted, so the page
            // is visible before it starts its own work.
            try
            {
                if (_currentPanel != null)
                {
                    _currentPanel.OnShown();
                }
            }
            catch (ProConnectLogonRequiredException ex)
            {
                var dialogResult = MessageBox.Show(ex.Message, "", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                if (dialogResult == DialogResult.Retry)
                {
                    // Retry shows the same panel again. Because it is the same reference, it is
                    // not pushed onto the history, and CreatePanel gives it a new control.
                    ShowPanel(_currentPanel);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void PanelValidationChanged(object sender, EventArgs e)
        {
            CancelBtn.Enabled = _currentPanel.CanCancel();
            // Previous needs both the panel's consent and a non-empty history. The first page
            // therefore always has Previous disabled.
            PrevBtn.Enabled = _currentPanel.CanMovePrev() && _previousPanels.Count > 0;

            string nextText = Resources.NextPageLabel;
            // The panel may rewrite the label through the ref argument, for example to show a
            // finishing caption; a null label falls back to the default Next text.
            NextBtn.Enabled = _currentPanel.CanMoveNext(ref nextText);
            NextBtn.Text = nextText ?? Resources.NextPageLabel;
        }

        public void NextPage()
        {
            // Lets code move forward exactly as a click on Next would, including the panel's
            // OnMoveNext and the ShowNextPage handlers.
            this.OnShowNextPage(null, EventArgs.Empty);
        }

        protected void OnShowNextPage(object sender, EventArgs args)
        {
            try
            {
                CancelEventArgs e = new CancelEventArgs(false);

                IWizardPanel nextPanel;
                // If OnMoveNext returns false the wizard stays on the current page; a true result
                // with a null nextPanel finishes the wizard through ShowPanel.
                if (_currentPanel.OnMoveNext(out nextPanel))
                {
                    if (ShowNextPage != null)
                    {
                        ShowNextPage(this, e);
                    }
                    if (!e.Cancel)
                    {
                        ShowPanel(nextPanel);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ShowPanel(new GeneralErrorMessage(ex.Message, ex));
            }
        }


        protected void OnShowPrevPage(object sender, EventArgs args)
        {

            CancelEventArgs e = new CancelEventArgs(false);

            if (_previousPanels.Count > 0)
            {
                if (ShowPrevPage != null)
                {
                    ShowPrevPage(this, e);
                }
                if (!e.Cancel)
                {
                    // addToPrev is false here, so the page being left is not pushed back. Going
                    // back therefore drops it from the history, and the next Next asks the earlier
                    // panel for a successor again.
                    ShowPanel(_previousPanels.Pop(), false);
                }
            }
        }

        private bool CanCloseForm()
        {
            try
            {
                // Only panels that implement IWizardWithModalAction can block a close. An
                // exception from CanShutdown is logged and treated as permission to close.
                var panel = _currentPanel as IWizardWithModalAction;
                if (panel != null && !panel.CanShutdown())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Logger.Warn(e);
            }

            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only a cancel close is checked here; closing with OK after the last page always goes
            // through.
            if (this.DialogResult == DialogResult.Cancel)
            {
                if (!_currentPanel.CanCancel())
                {
                    e.Cancel = true;
                }
                else
                {
                    // OnCancel receives the closing args, so the panel can still set Cancel itself
                    // after agreeing to the cancel.
                    _currentPanel.OnCancel(e);
                }
            }

            base.OnFormClosing(e);
        }

        [EventSubscription("event://PelvaVio/ShutdownRequest")]
        protected override void OnShutdownRequested(
            object                      sender,
            ShutdownRequestEventArgs    args)
        {
            // If another subscriber has already cancelled the shutdown, this returns without
            // adding a second veto or calling the base handler.
            if (args.Cancel)
            {
                return;
            }

            if (!CanCloseForm())
            {
                // The activation is queued with BeginInvoke, so the dialog comes to the front
                // after the shutdown handler returns, and the user sees which wizard stopped the
                // shutdown.
                BeginInvoke((MethodInvoker)this.Activate);
                args.CancelShutdown(Resources.CancelOperationBeforeShutdown(TitleText));
            }
            else
            {
                base.OnShutdownRequested(sender, args);
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // The subscription lasts from first show to close, so shutdown requests reach the
            // dialog only while it is on screen.
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            DialogBody.Size = new System.Drawing.Size(570, 300);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(570, 400);
            this.MinimumSize = new System.Drawing.Size(400, 360);
            this.Name = "WizardDialog";
            this.Text = "Client Import - BelnoRen";
            this.ResumeLayout(false);
        }

    }
}
