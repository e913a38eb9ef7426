/*
 * Registers a singleton UIManager for the transfer status task, with CreateDialog as the factory
 * for its form. The manager subscribes to the event broker when constructed and unsubscribes in
 * Dispose. Each RequestDownloadManager event spawns a new TransferStatusTask.
 */
using System;
using System.Windows.Forms;

using PelvaVio;

using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.DownloadManager.UI
{
    public class TransferStatusDlg
    {
        #region [ Static Create Form ]

        [Singleton(ServiceLocation.Remote, ServiceConfiguration.All)]
        internal class UIManager : UIManager<TransferStatusTask>, IDisposable
        {
            #region [ Constructor and Dispose ]

            /// <summary>
            /// The base receives the task identifier, the dialog factory delegate, and the event
            /// URI used for context updates.
            /// </summary>
            public UIManager()
                : base(CommonTasks.TransferStatus, new UIManager<TransferStatusTask>.DialogContext(TransferStatusDlg.CreateDialog), "event://TransferStatusTask/UpdateContext")
            {
                ServiceManager.Get<PelvaVio.Core.EventBroker.IEventBroker>().RegisterSubscriber(this);
            }

            public void Dispose()
            {
                ServiceManager.Get<PelvaVio.Core.EventBroker.IEventBroker>().UnregisterSubscriber(this);
            }

            #endregion

            [PelvaVio.Core.EventBroker.EventSubscription("event://PelvaVio/RequestDownloadManager")]
            void OnShow(object sender, PelvaVio.Client.Common.Interfaces.Events.RequestDownloadManagerEventArgs args)
            {
                // A fresh task context is built for each request, scoped to ITransferTask, and is
                // spawned rather than shown directly.
                IUITaskContext t = new TransferStatusTask(null, typeof(PelvaVio.Client.Common.Interfaces.ITransferTask));
                t.Spawn();

            }
        }

        #endregion

        /// <summary>
        /// Creates the form to display to the user.
        /// </summary>
        public static Form CreateDialog(TransferStatusTask context)
        {
            // Ignores the context, because the dialog gets its data through TaskWatcherPanel's own
            // service lookups and events.
            return new Dialogs.TransferStatusDlg();
        }

    }
}
