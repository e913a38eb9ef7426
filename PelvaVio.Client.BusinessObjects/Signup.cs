/*
 * Holds the account signup form as a CSLA editable object and sends it to the vault application
 * service. New builds the object through the data portal, which creates an empty request, and then
 * fills display flags and prefilled fields from machine-wide registry values. Validation rules
 * check the email, password strength, the password confirmation and field lengths as the bound
 * properties change. Saving a new object runs DataPortal_Insert, which copies the fields into the
 * request, calls the service and turns a failed reply into an exception. PasswordMatchValidator
 * compares the confirmation with the Password property of whatever object it is attached to.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Csla;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core.Log;
using BelnoRen;
using Microsoft.Win32;
using BelnoRen.Rest;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Validation rule that passes when the checked value equals the target's Password property,
    /// using an ordinal comparison.
    /// </summary>
    public class PasswordMatchValidator : PelvaVio.Shared.BusinessObjects.BusinessRule
    {
        public PasswordMatchValidator()
            : base("Passwords do not match")
        {
        }

        protected override Csla.Validation.RuleHandler RuleHandler
        {
            get { return AssertPasswordMatch; }
        }

        bool AssertPasswordMatch(object target, Csla.Validation.RuleArgs e)
        {
            return AssertValue(target, e);
        }

        protected override bool ApplyRule(object target, object value)
        {
            // The property is found by reflection with IgnoreCase and NonPublic, so any target
            // that exposes a Password property works, not only Signup.
            System.Reflection.PropertyInfo pi = target.GetType().GetProperty("Password", System.Reflection.BindingFlags.GetProperty | System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy | System.Reflection.BindingFlags.IgnoreCase);
            string password;
            password = pi.GetValue(target, null) as string;

            // An ordinal comparison checks each character exactly, so "Abc" and "abc" do not
            // match. Two null values compare equal and pass.
            return String.Compare (password , value as string, StringComparison.Ordinal ) == 0;
        }

    }

    [System.Serializable]
    public class Signup : BusinessBase<Signup>, IDisposable, ISignup, INotifyPropertyChanged
    {
        /// <summary>
        /// request is created in DataPortal_Create and only filled in DataPortal_Insert. reply
        /// holds the service's answer to the last insert.
        /// </summary>
        private SingupRequest request;
        private SingupReply reply;
        private string _learnMoreURL;
        private string _email;
        private string _password;
        private string _confirmPassword;
        private string _firstName;
        private string _lastName;
        private string _company;
        private string _partnerName;
        private string _phoneNumber;
        private string _referralCode;
        private SignupOptions _options;
        /// <summary>
        /// Chooses whether the signup display flag is read and written per user or machine-wide;
        /// see New and SetShowSignUpRegistry.
        /// </summary>
        private bool _showSignupToAllUsers;
        private bool _showOffer;
        private bool _showSignUp;

        public string ActivationHelpURL
        {
            get
            {
                return "http://help.product.example/secure/ConfirmPlan.html";
            }
        }

        public string TermsOfServicesURL
        {
            get
            {
                return "http://www.product.example/company/eula.php";
            }
        }

        public string PartnerName
        {
            get
            {
                return _partnerName;
            }
            set
            {
                _partnerName = value;
                // PropertyHasChanged marks the object dirty, runs the rules for the named property
                // and raises change notification. The name string must match the property name, or
                // the rules registered in AddBusinessRules for it will not run.
                PropertyHasChanged("PartnerName");
            }
        }

        public string LearnMoreURL
        {
            get
            {
                return _learnMoreURL;
            }
            set
            {
                // Unlike the form fields, this setter skips PropertyHasChanged, so it neither
                // marks the object dirty nor runs rules. The same holds for Options and the three
                // flags.
                _learnMoreURL = value;
            }
        }

        public string Email
        {
            get
            {
                return _email;
            }
            set
            {
                _email = value;
                PropertyHasChanged("Email");
            }
        }

        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
                PropertyHasChanged("Password");
            }
        }

        public string ConfirmPassword
        {
            get
            {
                return _confirmPassword;
            }
            set
            {
                _confirmPassword = value;
                PropertyHasChanged("ConfirmPassword");
            }
        }

        public string FirstName
        {
            get
            {
                return _firstName;
            }
            set
            {
                _firstName = value;
                PropertyHasChanged("FirstName");
            }
        }

        public string LastName
        {
            get
            {
                return _lastName;
            }
            set
            {
                _lastName = value;
                PropertyHasChanged("LastName");
            }
        }

        public string Company
        {
            get
            {
                return _company;
            }
            set
            {
                _company = value;
                PropertyHasChanged("Company");
            }
        }
        public string PhoneNumber
        {
            get
            {
                return _phoneNumber;
            }
            set
            {
                _phoneNumber = value;
                PropertyHasChanged("PhoneNumber");
            }
        }

        public string ReferralCode
        {
            get
            {
                return _referralCode;
            }
            set
            {
                _referralCode = value;
                PropertyHasChanged("ReferralCode");
            }
        }

        public SignupOptions Options
        {
            get
            {
                return _options;
            }
            set
            {
                _options = value;
            }
        }

        public bool ShowSignupToAllUsers
        {
            get
            {
                return _showSignupToAllUsers;
            }
            set
            {
                _showSignupToAllUsers = value;
            }
        }

        public bool ShowOffer
        {
            get
            {
                return _showOffer;
            }
            set
            {
                _showOffer = value;
            }
        }

        public bool ShowSignUp
        {
            get
            {
                return _showSignUp;
            }
            set
            {
                _showSignUp = value;
            }
        }

        protected override object GetIdValue()
        {
            // A constant identity means no instance can be told apart from another by its id.
            return "undefined";
        }

		public string StepIntroLabel1
		{
			get
			{
				// Example: PartnerName "P" gives "P " followed by the Step1Label1 resource. A null
				// or empty name falls back to the no-name label.
				if (string.IsNullOrEmpty(PartnerName))
				{
					return Resources.Step1Label1NoName;
				}
				return string.Format("{0} {1}", PartnerName, Resources.Step1Label1);
			}
		}

		public string StepIntroLabel2
		{
			get { return Resources.Step1Label2; }
		}

		public string StepIntroLabel3
		{
			get { return Resources.Step1Label3; }
		}

		private static IVaultApplicationClient Proxy
		{
			// Resolved from the service manager on every access; nothing about the service is
			// stored in the object.
			get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
		}

        Signup()
        {
            //Preventing direct creation
        }

        [RunLocal]
        public static Signup New()
        {
            Signup signup = DataPortal.Create<Signup>();
            // Every read goes to LocalMachine except the per-user ShowSignup value. Each read
            // falls back to its given default when the value is missing or unreadable.
            signup.ShowOffer = SignUpNotificationHelper.GetBooleanValue(Microsoft.Win32.Registry.LocalMachine, "ShowOffer", false);
            signup.ShowSignupToAllUsers = SignUpNotificationHelper.GetBooleanValue(Microsoft.Win32.Registry.LocalMachine, "ShowSignupToAllUsers", false);
            // With ShowSignupToAllUsers set, the machine value and the per-user value (default
            // true) must both be true, so a user can hide the prompt for themselves. Otherwise
            // only the machine value counts. Example: machine "True" and user "False" give false
            // in the first case and true in the second.
            if (signup.ShowSignupToAllUsers)
            {
                signup.ShowSignUp = (SignUpNotificationHelper.GetBooleanValue(Microsoft.Win32.Registry.LocalMachine, "ShowSignup", false) && SignUpNotificationHelper.GetBooleanValue(Microsoft.Win32.Registry.CurrentUser, "ShowSignup", true));
            }
            else
            {
                signup.ShowSignUp = SignUpNotificationHelper.GetBooleanValue(Microsoft.Win32.Registry.LocalMachine, "ShowSignup", false);
            }
            // Setting these through the properties runs their validation rules now. Empty required
            // fields such as the names and Company are therefore already checked after New, while
            // Password and ConfirmPassword stay unchecked until they are set.
            signup.PartnerName = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "PartnerName", "BelnoRen");
            signup.PhoneNumber = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "Phone", string.Empty);
            signup.ReferralCode = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "ReferralCode", string.Empty);
            signup.LearnMoreURL = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "LearnMoreUrl", "http://www.product.example/learnmore/integration-lite.php");
            signup.FirstName = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "FirstName", string.Empty);
            signup.LastName = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "LastName", string.Empty);
            signup.Email = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "Email", string.Empty);
            signup.Company = SignUpNotificationHelper.GetStringValue(Microsoft.Win32.Registry.LocalMachine, "CompanyName", string.Empty);
            return signup;
        }

        public void SetShowSignUpRegistry(bool value)
        {
            // Writes to the same place New reads from: per user when ShowSignupToAllUsers is set,
            // otherwise the machine value. A failed write is only logged.
            if (ShowSignupToAllUsers)
            {
                SignUpNotificationHelper.SetCurrentUserShowSignUpRegistry(value);
            }
            else
            {
                SignUpNotificationHelper.SetHKLMShowSignUpRegistry(value);
            }
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {
            // RunLocal keeps creation on the client. The request must exist before
            // DataPortal_Insert fills it, which is why instances are made only through New.
            request = new SingupRequest();
        }

        protected override void DataPortal_Insert()
        {
            request.FirstName = FirstName;
            request.LastName = LastName;
            request.Company = Company;
            request.Email = Email;
            request.Password = Password;
            request.ReferralCode = ReferralCode;
            request.PhoneNumber = PhoneNumber;
            // The reply is kept in the field. A reply with Success false is handled below by
            // throwing, so a rejected signup never lets Save finish normally.
            reply = Proxy.Signup(request);

            if (!reply.Success)
            {
                // An existing account is reported as ObjectAlreadyExists, carrying a message with
                // the submitted email, so callers can catch it apart from other failures.
                if (reply.ErrorCode == (int)ApplicationErrorCode.ErrorCode.UserAlreadyExists)
                {
                    throw new BelnoRen.ObjectAlreadyExists(new Exception(Resources.UserAlreadyExists(request.Email)));
                }
                throw new Exception(Resources.UserAlreadyExists (reply.Error));
            }
        }

        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.EMailAddressValidator(), "Email");
            // 320 is the longest address the mail standards allow: 64 characters for the local
            // part, 1 for @ and 255 for the domain.
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MaxLengthValue(320, string.Format(Resources.FormatStrings.MaxLengthErrorMessage, "Email", 320)), "Email");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RequiredValue(), "Email");
            // The pattern rules share one complexity message and ask for a lowercase letter, an
            // uppercase letter, a digit, a non-word character and at least 12 characters. Example:
            // "Password1234" lacks a non-word character, while "Password-123" meets all five.
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RegExMatchValue(Resources.PasswordComplexityRules, "[a-z]"), "Password");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RegExMatchValue(Resources.PasswordComplexityRules, "[A-Z]"), "Password");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RegExMatchValue(Resources.PasswordComplexityRules, "\\d"), "Password");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RegExMatchValue(Resources.PasswordComplexityRules, @"\W"), "Password");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MinLengthValue(12, Resources.PasswordComplexityRules), "Password");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RequiredValue(), "Password");
            // The rule is attached to ConfirmPassword, so it runs when that property changes, and
            // it reads Password from this object by reflection.
            ValidationRules.AddRule(new PasswordMatchValidator(), "ConfirmPassword");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MaxLengthValue(45, string.Format(Resources.FormatStrings.MaxLengthErrorMessage, "FirstName", 45)), "FirstName");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RequiredValue(), "FirstName");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MaxLengthValue(45, string.Format(Resources.FormatStrings.MaxLengthErrorMessage, "LastName", 45)), "LastName");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RequiredValue(), "LastName");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MaxLengthValue(45, string.Format(Resources.FormatStrings.MaxLengthErrorMessage, "Company", 45)), "Company");
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.RequiredValue(), "Company");
            // PhoneNumber has only a length limit and stays optional, unlike the name and company
            // fields.
            ValidationRules.AddRule(new PelvaVio.Shared.BusinessObjects.MaxLengthValue(20, string.Format(Resources.FormatStrings.MaxLengthErrorMessage, "PhoneNumber", 20)), "PhoneNumber");
        }

        //Make sure to dispose any sensitive data as soon as it is no longer needed
        #region IDisposable Members

        public void Dispose()
        {
            // Only the two password fields are cleared; the object stays usable, and no rules are
            // rerun.
            _password = null;
            _confirmPassword = null;
        }

        #endregion
    }
}
