/*
 * Registers the scan-to-PDF task with the client UI, so that a ScanDocumentTaskContext is shown in
 * a ScanToPDFWindow built by CreateDialog.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Scanner.UI.Dialogs;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.Scanner.UI
{
    /// <summary>
    /// Scan Document Dialog
    /// </summary>
    public static class ScanDocumentDlg
    {
        public static Form CreateDialog(ScanDocumentTaskContext ctx)
        {
            return new ScanToPDFWindow(ctx);
        }

        /// <summary>
        /// Client-side singleton tying the ScanToPDF task to this dialog factory and to its
        /// context-update event address.
        /// </summary>
        [Singleton(ServiceLocation.Client, ServiceConfiguration.Production)]
        internal class UIManager : UIManager<ScanDocumentTaskContext>
        {
            public UIManager()
                : base(CommonTasks.ScanToPDF,
                new DialogContext(CreateDialog),
                @"event://ScanDocument/UpdateContext")
            {
            }

            /// <summary>
            /// Receives scan tasks from the suite.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="args">Event data</param>
            public void OnConnectionChanged(object sender, ConnectionChangedEventArgs args)
            {
                // Only when both sign-in and network status are online does it create a fresh
                // context with an immediate queue and an empty callback and spawn it; any other
                // status change does nothing.
                if (args.Data.SignInStatus == SignInStatus.Online &&
                    args.Data.NetworkStatus == NetworkStatus.Online)
                {
                    ((IUITaskContext)new ScanDocumentTaskContext(null, 
                        new Common.Interfaces.ImmediateQueue(), 
                        delegate { }))
                        .Spawn();
                }
            }

            public void Dispose()
            {
            }
        }
    }
}
