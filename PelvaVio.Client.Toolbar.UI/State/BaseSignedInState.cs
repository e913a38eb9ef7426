/*
 * Base for signed-in toolbar states that keeps the client-messages button in step with the unread
 * notification count. The constructor reads the count from the notification poll service, and
 * later counts arrive through ClientNotificationsChanged. Opening the messages publishes a notify
 * request with a null argument.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.Toolbar.UI.Context;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Client.Toolbar.UI.State.ToolbarStates;
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Queues;
using PelvaVio.Client.Artwork;

namespace PelvaVio.Client.Toolbar.UI.State
{
    internal abstract class BaseSignedInState : ToolbarState
    {
        internal BaseSignedInState(IToolbarWindow toolbar, IApplicationContext database)
            : base(toolbar, database)
        {
            IClientNotificationPoll poll = ServiceManager.Get<IClientNotificationPoll>();
            // The base constructor has just hidden the messages button, so this call shows it
            // again only if there are unread notifications.
            SetNotifcations(poll.CountUnread);
        }

        private void SetNotifcations(int unread)
        {
            // Calls off the UI thread are dropped rather than marshalled, so the label keeps its
            // previous value.
            if (Toolbar.InvokeRequired)
                return;

            Toolbar.ClientMessagesLabel = unread.ToString();
            Toolbar.ClientMessagesButtonToolTip = Resources.ClientMessagesToolTip(unread);
            // For example, 0 unread hides the button, while 3 unread shows it with the label "3".
            Toolbar.ClientMessagesButton.Visible = unread > 0;
        }

        internal override void ClientNotificationsChanged(ClientNotificationsChangedEventArgs args)
        {
            base.ClientNotificationsChanged(args);

            SetNotifcations(args.TotalUnread);
        }

        internal override void ViewClientMessages()
        {
            RequestClientNotifyEventArgs.Publish(null);
        }
    }
}
