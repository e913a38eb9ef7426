using System;
using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.SignUp.Dialogs;
using PelvaVio.Core;
using PelvaVio.Core.Utils;

namespace PelvaVio.SignUp.UI.SignUpSteps
{
    /// <summary>
    /// First page of the sign-up wizard: what BelnoRen offers (the introduction texts of the
    /// sign-up, naming the partner program), a Learn more link, Sign Up (next page) or
    /// "I have an account", which closes the wizard so the sign-in follows.
    /// </summary>
    public class SignUpIntroductionISV : SignUpStep
    {
        protected readonly Label _intro;
        private readonly LinkLabel _learnMore;

        public SignUpIntroductionISV(ISignup signUpArgs)
        {
            _signUpArgs = signUpArgs;
            SuspendLayout();
            _intro = new Label { Location = new Point(16, 16), Size = new Size(368, 200), Font = new Font("Microsoft Sans Serif", 10F), UseMnemonic = false };
            _intro.Text = string.Join(Environment.NewLine + Environment.NewLine, new[] { signUpArgs.StepIntroLabel1, signUpArgs.StepIntroLabel2, signUpArgs.StepIntroLabel3 });
            _learnMore = new LinkLabel { Location = new Point(16, 224), Size = new Size(368, 20), Text = "Learn more" };
            _learnMore.LinkClicked += LearnMore_LinkClicked;
            Controls.Add(_intro);
            Controls.Add(_learnMore);
            btnPrev.Text = "I have an account";
            btnPrev.Width = 110;
            btnPrev.Left = btnNext.Left - btnPrev.Width - 5;
            btnNext.Text = "Sign Up";
            Size = new Size(400, 300);
            ResumeLayout(false);
        }

        private void LearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(_signUpArgs.LearnMoreURL))
                return;
            try
            {
                ServiceManager.Get<IClientBrowser>().Launch(new Uri(_signUpArgs.LearnMoreURL));
            }
            catch (Exception ex)
            {
                ExceptionHandling.Instance.OnError(ex);
            }
        }

        public override void OnValidation()
        {
            // The data is entered on the next page; signing up can always start here.
            btnNext.Enabled = true;
        }

        public override SignUpStep GetNextStep()
        {
            return new StepAccountInfo(_signUpArgs);
        }

        public override SignUpStep GetPreviousStep()
        {
            throw new InvalidOperationException();
        }

        /// <summary>The user has an account: the wizard closes and the sign-in follows.</summary>
        protected override void btnPrev_Click(object sender, EventArgs e)
        {
            Form form = FindForm();
            form.DialogResult = DialogResult.Ignore;
            ((PelvaVio.Client.SignUp.Dialogs.SignUp)form).CloseWithOutPrompt();
        }
    }
}
