/*
 * Ties an owner window to the CommonTasks.ClientNotify task, and overrides Completed with an empty
 * handler, so finishing needs no follow-up.
 */
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class ClientNotifyTask : IUITaskContext
    {
        public ClientNotifyTask(IWin32Window owner) : base(owner, CommonTasks.ClientNotify)
        {
        }

        public override void Completed(object sender, TaskCompletedEventArgs args)
        {
        }
    }
}
