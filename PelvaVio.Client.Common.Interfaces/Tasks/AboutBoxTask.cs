/*
 * Binds an owner window to the CommonTasks.AboutBox task; Completed is overridden to do nothing
 * when the task finishes.
 */
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class AboutBoxTask : IUITaskContext
    {
        public AboutBoxTask(IWin32Window owner) : base(owner, CommonTasks.AboutBox)
        {
        }

        public override void Completed(object sender, TaskCompletedEventArgs args)
        {
        }
    }
}
