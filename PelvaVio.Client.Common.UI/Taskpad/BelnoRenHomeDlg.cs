using PelvaVio.Client.Common.UI.Dialogs;
using PelvaVio.Client.Common.UI.Taskpad;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio;

using System.Windows.Forms;

namespace PelvaVio.Client.Common.UI.Taskpad {
    public static class BelnoRenHomeDlg {
        /// <summary>
        /// Context tying the home task to its task id.
        /// </summary>
        public class Context : IUITaskContext {
            public Context() : base(CommonTasks.BelnoRenHome) { }
        }

        public static System.Windows.Forms.Form CreateDialog(Context context) {
            return new TaskpadForm(context);
        }

        [PelvaVio.Singleton(ServiceLocation.Local, ServiceConfiguration.Instantiate | ServiceConfiguration.Manual)]
        internal class UIManager : PelvaVio.Client.Common.Interfaces.Tasks.UIManager<Context> {
            /// <summary>
            /// Registers the dialog factory and update-context event for the home task, so spawning
            /// a Context opens a TaskpadForm.
            /// </summary>
            public UIManager() : base(CommonTasks.BelnoRenHome, new DialogContext(new DialogContext.CreateProc(BelnoRenHomeDlg.CreateDialog)), "event://BelnoRenHome/UpdateContext") { }
        }
    }
}
