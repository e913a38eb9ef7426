/*
 * Shows a final page saying an account already exists for the entered email, with Back hidden and
 * Next relabelled Finish. On load it locks the host form at one size. Finish clears the sign-up
 * registry flag, sets the form's DialogResult to OK and closes it without a prompt; the cast there
 * throws unless the host form is the SignUp dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.UI;
using PelvaVio.Client.Common.UI.Controls;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Client.SignUp.UI.Resources;
using PelvaVio.SignUp.UI.SignUpSteps;

namespace PelvaVio.Client.SignUp.UI.SignUpStepPanels
{
    public partial class StepUserAlreadyExists : SignUpStep
    {
        public StepUserAlreadyExists(ISignup signUpArgs)
		{
			InitializeComponent();
			_signUpArgs = signUpArgs;

			this.SuspendLayout();
			btnPrev.Visible = false;
			btnNext.Text = "Finish";
			label1.Text = string.Format(Strings.UserAlreadyExists(_signUpArgs.Email));
			this.ResumeLayout(false);
            this.Load += new EventHandler(StepUserAlreadyExists_Load);
		}

        void StepUserAlreadyExists_Load(object sender, EventArgs e)
        {
            // Equal minimum and maximum sizes keep the user from resizing the form or this page;
            // FindForm needs the page to be on a form by the time Load fires.
            this.FindForm().MinimumSize = new Size(410, 320);
            this.FindForm().ClientSize = new Size(410, 320);
            this.FindForm().Size = new Size(410, 320);
            this.FindForm().MaximumSize = new Size(410, 320);
            this.MinimumSize = new Size(390, 220);
            this.MaximumSize = new Size(390, 220);
        }

        protected override void btnNext_Click(object sender, EventArgs e)
        {
            _signUpArgs.SetShowSignUpRegistry(false);
            this.FindForm().DialogResult = DialogResult.OK;
            ((PelvaVio.Client.SignUp.Dialogs.SignUp)this.FindForm()).CloseWithOutPrompt();
        }
	}
}
