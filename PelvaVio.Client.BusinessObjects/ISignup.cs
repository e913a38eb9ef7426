/*
 * Holds the form state for a signup: contact and account fields, a referral code, intro labels,
 * help and terms links, and flags that control whether the signup and offer are shown. Options
 * takes one of the signup choices.
 */
using System.ComponentModel;

namespace PelvaVio.Client.BusinessObjects
{
  public interface ISignup : INotifyPropertyChanged
  {
    string PartnerName { get; set; }
    string Company { get; set; }
    string ConfirmPassword { get; set; }
    string Email { get; set; }
    string FirstName { get; set; }
    string LastName { get; set; }
    string LearnMoreURL { get; set; }
    /// <summary>
    /// Only the getter is exposed here, unlike ConfirmPassword, so callers of this interface cannot
    /// assign the password through it.
    /// </summary>
    string Password { get; }
    string StepIntroLabel1 { get; }
    string StepIntroLabel2 { get; }
    string StepIntroLabel3 { get; }
    string ReferralCode { get; set; }

    bool IsValid { get; }
    SignupOptions Options { get; set; }
    bool ShowSignupToAllUsers { get; set; }
    bool ShowOffer { get; set; }
    bool ShowSignUp { get; set; }

    /// <summary>
    /// Takes the show-signup value as an argument, separately from the settable ShowSignUp
    /// property.
    /// </summary>
    void SetShowSignUpRegistry(bool value);
    string ActivationHelpURL { get; }
    string TermsOfServicesURL { get; }
  }
}
