/*
 * Provides a do-nothing IMenuHost through the static Instance field. Every member has an empty
 * body, and CreateDelegate hands back a handler that ignores its calls, so code that needs a menu
 * host can run without a real menu behind it.
 */
using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Common.UI.Menus
{
    /// <summary>
    /// Represents an IMenuHost if someone subscribes to the event.
    /// </summary>
    public partial class IgnoredMenuHost : IMenuHost
    {
        static public IgnoredMenuHost Instance = new IgnoredMenuHost();

        private IgnoredMenuHost()
        {
        }

        /// <summary>
        /// Whatever name is passed, this returns a new delegate to the empty NoAction method and
        /// never null, so callers can attach the result to events without checking it.
        /// </summary>
        EventHandler IMenuHost.CreateDelegate(string name)
        {
            return new EventHandler(NoAction);
        }

        private
        void NoAction(object sender, EventArgs args)
        {
        }

        void IDisposable.Dispose()
        {
        }

        void IMenuHost.Enable(string name, bool enabled)
        {
        }

        void IMenuHost.EnableMenu(NetworkStatus status, SignInStatus signIn)
        {
        }

        void IMenuHost.Init()
        {
        }

        void ISignIn.SetNetworkStatus(NetworkStatus status, SignInStatus signIn)
        {
        }

        void IMenuHost.SubscribeMouseDown(Control control)
        {
        }
    }
}
