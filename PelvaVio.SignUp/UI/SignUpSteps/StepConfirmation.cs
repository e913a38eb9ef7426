/*
 * Final success page: it hosts a Confirmation control built from the sign-up data, hides Back and
 * relabels Next as Finish. On load it locks the host form at 410x420. Finish sets the form's
 * DialogResult to OK, closes the SignUp dialog without a prompt, and then clears the sign-up
 * registry flag. GetPreviousStep throws and GetNextStep returns this page, so the wizard has
 * nowhere further to go.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Client.SignUp.UI.Resources;
using PelvaVio.SignUp.UI.SignUpSteps;

namespace PelvaVio.SignUp.UI.SignUpSteps
{
    public partial class StepConfirmation : SignUpStep
    {
        #region Constructor

        public StepConfirmation(ISignup signUpArgs)
		{
			InitializeComponent();

            _signUpArgs = signUpArgs;

			this.SuspendLayout();
			btnPrev.Visible = false;
			btnNext.Text = "Finish";
			var confirmation = new PelvaVio.Client.SignUp.Controls.Confirmation(_signUpArgs);
			pnlContent.Controls.Add(confirmation);
			this.ResumeLayout(false);
            this.Load += new EventHandler(StepConfirmation_Load);
		}

        void StepConfirmation_Load(object sender, EventArgs e)
        {
            this.FindForm().MinimumSize = new Size(410, 420);
            this.FindForm().ClientSize = new Size(410, 420);
            this.FindForm().Size = new Size(410, 420);
            this.FindForm().MaximumSize = new Size(410, 420);
            this.MaximumSize = new Size(410, 320);
            this.MinimumSize = new Size(390, 320);
        }
        #endregion

        #region Overrides

        public override SignUpStep GetPreviousStep()
        {
            // Back is hidden on this page, so there is no previous step to return to.
            throw new InvalidOperationException();
        }

        public override SignUpStep GetNextStep()
        {
            return this;
        }

        #endregion

        protected override void btnPrev_Click(object sender, EventArgs e)
        {
            if (OnRenderPrevious != null)
            {
                OnRenderPrevious(sender, e);
            }
        }

        protected override void btnNext_Click(object sender, EventArgs e)
        {
            // Unlike the already-exists page, the registry flag is cleared after the close call
            // rather than before it.
            this.FindForm().DialogResult = DialogResult.OK;
            ((PelvaVio.Client.SignUp.Dialogs.SignUp)this.FindForm()).CloseWithOutPrompt();
            _signUpArgs.SetShowSignUpRegistry(false);
        }
    }
}
