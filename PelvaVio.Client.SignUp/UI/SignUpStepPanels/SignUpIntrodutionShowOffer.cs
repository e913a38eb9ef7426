using System.Drawing;
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.SignUp.UI.SignUpSteps;

namespace PelvaVio.Client.SignUp.UI.SignUpStepPanels
{
    /// <summary>
    /// First page of the sign-up wizard when the installation comes with an offer: the
    /// introduction under the offer's heading; otherwise as SignUpIntroductionISV.
    /// </summary>
    public class SignUpIntrodutionShowOffer : SignUpIntroductionISV
    {
        public SignUpIntrodutionShowOffer(ISignup signUpArgs)
            : base(signUpArgs)
        {
            Label offer = new Label { Location = new Point(16, 8), Size = new Size(368, 24), Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Bold), Text = Resources.Strings.OfferTitle };
            _intro.Top = 40;
            _intro.Height = 176;
            Controls.Add(offer);
        }
    }
}
