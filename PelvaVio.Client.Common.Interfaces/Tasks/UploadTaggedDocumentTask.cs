/*
 * Task context for CommonTasks.UploadTaggedDocument that carries a file name, a FileRouterTask
 * context and a UsePreviousValues flag, all set by the caller.
 */
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class UploadTaggedDocumentTask : IUITaskContext
    {
        public UploadTaggedDocumentTask(IWin32Window owner)
            : base(owner, CommonTasks.UploadTaggedDocument)
        {
        }

        public string Filename { get; set; }

        public FileRouterTask FileRouteTaskContext { get; set; }

        public bool UsePreviousValues { get; set; } 
    }
}
