/*
 * Static factories that build the document-manager, move-document and inbox dialogs. Each nested
 * UIManager is an auto-registered client singleton that passes a task id, a DialogContext wrapping
 * the matching CreateDialog, and an update-event URI to the generic UIManager base. The inbox URI
 * is the one InboxDocManagerDlg subscribes to in order to receive new contexts on an open dialog.
 */
using System.Windows.Forms;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.DocManager.UI.Dialogs;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Services;
using PelvaVio.Resources;

namespace PelvaVio.Client.DocManager.UI
{
	/// <summary>
	/// Factory for the DocumentManager dialog
	/// </summary>
	public static class DocManagerDlg
	{
		public static DialogBox CreateMoveDlg(BrowserInfo tree, QueueName queue, IDocument upload)
		{
			return new MoveDocumentDlg(tree, queue, upload);
		}

        public static Form CreateDialog(DocManagementTaskContext context)
        {
            // The task context is cast to IDocManagementTask; a context that does not implement it
            // throws InvalidCastException.
            return new PelvaVio.Client.DocManager.UI.Dialogs.DocManagerDlg((IDocManagementTask)context);
        }

		[Singleton(ServiceLocation.Client, ServiceConfiguration.AutoRegister)]
		internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<DocManagementTaskContext>
        {
            public UIManager()
                : base(CommonTasks.DocList,
                    new DialogContext(CreateDialog),
                    "event://DocInfoDialog/UpdateContext")
            {
            }
        }
    }

	/// <summary>
	/// Factory for the ShoeboxDocumentManager dialog
	/// </summary>
	public static class ShoeboxDocManagerDlg
	{
        public static Form CreateDialog(InboxManagementTaskContext context)
        {
            return new InboxDocManagerDlg(context);
        }

        [Singleton(ServiceLocation.Client, ServiceConfiguration.AutoRegister)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<InboxManagementTaskContext>
        {
            public UIManager()
                : base(CommonTasks.InboxManager,
                    new DialogContext(CreateDialog),
                    "event://InboxManagementTaskContext/UpdateContext")
            {
            }
        }
	}
}
