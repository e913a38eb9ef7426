using System.Windows.Forms;
using PelvaVio.Client.Common.UI;
using PelvaVio.Core.Log;
using Microsoft.Win32;
using JOBUTILITYLib;
using PelvaVio.Client.Common.Interfaces.Tasks;
namespace PelvaVio.Client.CanonJobAutomation.UI
{
    /// <summary>
    /// Static entry point for the job automation task; the UIManager below uses CreateDialog as its
    /// dialog factory.
    /// </summary>
    public static class CanonJobAutomationDlg
    {
        /// <summary>
        /// Context for this task.
        /// </summary>
        public class Context : IUITaskContext
        {
            /// <summary>
            /// Binds this context to the CanonJobAutomation task id, which must match the id given
            /// to the UIManager so both refer to the same task.
            /// </summary>
            public Context()
                : base(CommonTasks.CanonJobAutomation)
            {
                
            }
        }

        #region Public Methods

        /// <summary>
        /// Called through DialogContext by the UI manager; each call returns a new home form for
        /// the given context.
        /// </summary>
        public static Form CreateDialog(Context context)
        {
            return new CanonJobAutomationHome(context);
        }

        #endregion Public Methods

        #region UIManager

        /// <summary>
        /// Helper class that bridges task UI events and the UI manager
        /// </summary>
        [Singleton(ServiceLocation.Client, ServiceConfiguration.Both)]
        internal class UIManager : UIManager<Context>
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="UIManager"/> class.
            /// </summary>
            public UIManager()
                : base(CommonTasks.CanonJobAutomation, new DialogContext(CanonJobAutomationDlg.CreateDialog), "event://CanonJobAutomation/UpdateContext")
            {
            }
        }

        #endregion UIManager
    }
}
