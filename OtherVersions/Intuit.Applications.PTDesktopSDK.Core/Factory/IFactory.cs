/*
 * Internal source of the signup form, exposed as a single read-only property.
 */
namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    internal interface IFactory
    {
        ISignupForm SignupForm { get; }
    }
}
