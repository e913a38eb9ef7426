/*
 * Internal factory that hands out one signup form for each of the two form contracts.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    interface IFactory
    {
        ISignupForm SignupForm
        {
            get;
        }

        ISignUpFormLacerte SignupLacerte
        {
            get;
        }
    }
}
