/*
 * Disposable signup dialog: callers set write-only product and user fields, then show it modally
 * over an owner window.
 */
using System;
using System.Windows.Forms;

namespace Intuit.Applications.PTDesktopSDK.Core.Factory
{
    public interface ISignupForm : IDisposable
    {
        DialogResult ShowDialog(IWin32Window owner);

        ProductType ProductType { set; }

        string CAN { set; }

        string Email { set; }

        string FirstName { set; }

        string LastName { set; }

        string OrganizationName { set; }
    }
}
