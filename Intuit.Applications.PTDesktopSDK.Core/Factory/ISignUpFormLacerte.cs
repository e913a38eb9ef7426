/*
 * Contract for the Lacerte signup dialog. Callers fill in write-only product, CAN, contact and
 * organization values and set whether the checkbox is visible. They then show the dialog modally
 * over an owner window and dispose it.
 */
using System;
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface ISignUpFormLacerte: IDisposable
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
