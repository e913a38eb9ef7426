namespace PelvaVio.Client.SignUp.UI.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of the sign-up wizard, read from the embedded
    /// PelvaVio.Client.SignUp.UI.Resources.Strings.resources.
    /// </summary>
    internal static class Strings
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new ResourceManager("PelvaVio.Client.SignUp.UI.Resources.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>Looks up a localized string similar to Sign up for BelnoRen.</summary>
        internal static string SignUpTitle { get { return ResourceManager.GetString("SignUpTitle"); } }

        /// <summary>Looks up a localized string similar to A special offer for you.</summary>
        internal static string OfferTitle { get { return ResourceManager.GetString("OfferTitle"); } }

        /// <summary>Looks up a localized string similar to How do I activate my account?.</summary>
        internal static string ActivationHelp { get { return ResourceManager.GetString("ActivationHelp"); } }

        /// <summary>Looks up a localized string similar to Do you want to stop signing up?.</summary>
        internal static string CancelSignUp { get { return ResourceManager.GetString("CancelSignUp"); } }

        /// <summary>An account with the e-mail {0} already exists. ...</summary>
        internal static string UserAlreadyExists(object email)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("UserAlreadyExists"), email);
        }

        /// <summary>Your BelnoRen account for {0} has been created. ...</summary>
        internal static string AccountCreated(object email)
        {
            return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("AccountCreated"), email);
        }
    }
}
