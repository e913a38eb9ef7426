using System;
using System.Windows.Forms;

namespace PelvaVio.Client.SDK.Dialogs.Delegates
{
    /// <summary>
    /// Like <see cref="EventHandlerForControl{TEventArgs}"/>, but the call is dropped while the control
    /// has no window (not yet created, or already disposed), since nothing could run it on its thread.
    /// </summary>
    public class EventHandlerForActiveControl<TEventArgs> : EventHandlerForControl<TEventArgs> where TEventArgs : EventArgs
    {
        public EventHandlerForActiveControl(Control control, EventHandler<TEventArgs> handler)
            : base(control, handler)
        {
        }

        public override void Invoke(object sender, TEventArgs args)
        {
            if (Control.IsDisposed || !Control.IsHandleCreated)
                return;
            try
            {
                base.Invoke(sender, args);
            }
            catch (ObjectDisposedException)
            {
                // the window went away between the check and the call
            }
        }
    }
}
