/*
 * Default IFactory for PTCore. Each read of SignupForm constructs a new BelnoRenSignup, which the
 * caller is responsible for disposing.
 */
using Intuit.Applications.PTDesktopSDK.Core.Views.BelnoRen;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    class ObjectFactory : IFactory
    {
        #region ObjectCreation

        public ISignupForm SignupForm
        {
            get 
            { 
                return new BelnoRenSignup();
            }
        }

        #endregion
    }
}
