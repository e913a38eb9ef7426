/*
 * Registers the attach task with the client UI, so that each DocUploadTaskContext is shown in a
 * Dialogs.ScannerDlg window built by CreateDialog.
 */
using System.Windows.Forms;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.Scanner.UI
{
    /// <summary>
    /// Scanner Dialog
    /// </summary>
    public static class ScannerDlg
    {
        /// <summary>
        /// Creates the dialog.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns></returns>
        public static Form CreateDialog(DocUploadTaskContext document)
        {
            return new Dialogs.ScannerDlg(document);
        }

        /// <summary>
        /// Client-side singleton pairing the Attach task with this factory and its context-update
        /// event address.
        /// </summary>
        [Singleton(ServiceLocation.Client, ServiceConfiguration.Production)]
        internal class UIManager : UIManager<DocUploadTaskContext>
        {
            public UIManager()
                : base(CommonTasks.Attach,
                new DialogContext(CreateDialog),
                @"event://ScannerDlg/UpdateContext")
            {
            }
        }
    }
}
