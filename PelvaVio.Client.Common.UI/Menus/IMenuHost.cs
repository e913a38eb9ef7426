/*
 * Contract for an object that builds a context menu, hands out handlers by name, enables items by
 * name or by network and sign-in state, and is disposable.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Common.UI.Menus
{
    public interface IMenuHost
        : ISignIn, IDisposable
    {
        ContextMenuStrip ConstructMenu( IContainer container );
        EventHandler CreateDelegate( string name );
        void Enable( string name, bool enabled );
        void EnableMenu( NetworkStatus status, SignInStatus signIn );
        void Init();
        void SubscribeMouseDown( Control control );
    }
}
