using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.Common.UI.Utilities
{
    /// <summary>
    /// Hands a running dialog the new task context when its UI manager republishes a second request
    /// for the same task (UIManager.Dispatch publishes a UITaskContextEventArgs on the task's
    /// "event://.../UpdateContext" topic). The switch is deferred onto the form's UI thread, and only
    /// contexts of type TContext are passed on. Lives as long as the form.
    /// </summary>
    public class DeferredContextSwitch<TForm, TContext>
        where TForm : Form
        where TContext : class
    {
        private readonly TForm _form;
        private readonly Action<TContext> _switch;

        public DeferredContextSwitch(TForm form, Action<TContext> contextSwitch)
        {
            _form = form;
            _switch = contextSwitch;
            var broker = ServiceManager.Instance.Get<IEventBroker>();
            broker.RegisterSubscriber(this);
            _form.Disposed += delegate { broker.UnregisterSubscriber(this); };
        }

        [EventSubscription("event://NoteEditTask/UpdateContext")]
        public void OnNoteEditContext(object sender, UITaskContextEventArgs args)
        {
            Switch(args);
        }

        [EventSubscription("event://DocInfoDialog/UpdateContext")]
        public void OnDocInfoContext(object sender, UITaskContextEventArgs args)
        {
            Switch(args);
        }

        private void Switch(UITaskContextEventArgs args)
        {
            var context = args.Data as TContext;
            if (context == null || _form.IsDisposed || !_form.IsHandleCreated)
                return;
            _form.BeginInvoke(new MethodInvoker(delegate
            {
                if (!_form.IsDisposed)
                    _switch(context);
            }));
        }
    }
}
