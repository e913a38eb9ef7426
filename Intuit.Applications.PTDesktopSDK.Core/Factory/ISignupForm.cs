/*
 * Declares the same write-only setters and modal ShowDialog as the Lacerte contract, but as a
 * separate interface. IFactory exposes one form of each of the two contracts.
 */
using System;
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface ISignupForm: IDisposable
    {
        DialogResult ShowDialog(IWin32Window owner);
        ProductType ProductType
        {
            set;
        }
        string CAN
        {
            set;
        }
        string Email
        {
            set;
        }
        string FirstName
        {
            set;
        }
        string LastName
        {
            set;
        }
        string OrganizationName
        {
            set;
        }
        Boolean MakeVisibleDoNotShowAgainCheckbox 
        {
            set;
        }
    }
}
