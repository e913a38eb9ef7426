using System;
using System.Windows.Forms;

namespace PelvaVio.Client.SDK.Dialogs.Delegates
{
    /// <summary>
    /// Wraps an event handler so that it runs on the thread of a control: a call from another thread
    /// is passed to the control with Invoke (and waits for it).
    /// </summary>
    public class EventHandlerForControl<TEventArgs> where TEventArgs : EventArgs
    {
        private readonly Control _control;
        private readonly EventHandler<TEventArgs> _handler;

        public EventHandlerForControl(Control control, EventHandler<TEventArgs> handler)
        {
            if (control == null)
                throw new ArgumentNullException("control");
            if (handler == null)
                throw new ArgumentNullException("handler");
            _control = control;
            _handler = handler;
        }

        protected Control Control
        {
            get { return _control; }
        }

        /// <summary>
        /// The wrapped handler as a plain event handler.
        /// </summary>
        public EventHandler EventHandler
        {
            get { return delegate(object sender, EventArgs args) { Invoke(sender, (TEventArgs)args); }; }
        }

        public static explicit operator EventHandler<TEventArgs>(EventHandlerForControl<TEventArgs> wrapper)
        {
            return wrapper.Invoke;
        }

        /// <summary>
        /// Runs the handler on the control's thread.
        /// </summary>
        public virtual void Invoke(object sender, TEventArgs args)
        {
            if (_control.InvokeRequired)
                _control.Invoke(_handler, sender, args);
            else
                _handler(sender, args);
        }
    }
}
