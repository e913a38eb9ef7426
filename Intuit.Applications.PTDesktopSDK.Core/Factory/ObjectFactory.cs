/*
 * Implements IFactory by constructing a new sign-up form on each property read, so repeated reads
 * never share one instance.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    using Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen;

    internal class ObjectFactory : IFactory
    {
        public ISignupForm SignupForm
        {
            get { return new BelnoRenSignup(); }
        }

        public ISignUpFormLacerte SignupLacerte
        {
            get { return new BelnoRenSignupLacerte(); }
        }
    }
}
