using System;
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.QuickbookReport.UI
{
    /// <summary>
    /// The QuickBooks Report task (the tray's "QuickBooks Report" item): its UI manager opens the
    /// report options dialog.
    /// </summary>
    public static class QBReportDlg
    {
        public static Form CreateDialog(QBReportTask context)
        {
            return new PelvaVio.Client.QuickbookReport.UI.Dialogs.QBReportDlg(context);
        }

        [Singleton(ServiceLocation.Client, ServiceConfiguration.Both)]
        internal class UIManager : UIManager<QBReportTask>
        {
            public UIManager()
                : base(CommonTasks.QBReport, new DialogContext(CreateDialog), "event://QBReportTask/UpdateContext")
            {
            }
        }
    }

    /// <summary>
    /// Runs the QuickBooks Report task on each request of its topic.
    /// </summary>
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Both, typeof(RequestQbReportHandler))]
    internal class RequestQbReportHandler : IDisposable
    {
        public RequestQbReportHandler()
        {
            ServiceManager.Get<IEventBroker>().RegisterSubscriber(this);
        }

        public void Dispose()
        {
            ServiceManager.Get<IEventBroker>().UnregisterSubscriber(this);
        }

        [EventSubscription(RequestQbReportEventArgs.EventTopic)]
        public void OnQbReport(object sender, RequestQbReportEventArgs args)
        {
            new QBReportTask(null).Spawn();
        }
    }
}
