/*
 * Task context for CommonTasks.FileRouter that is a plain bag of settable folder paths, the file
 * name, the chosen client and folder, and availability flags. It holds no logic, and
 * UploadTaggedDocumentTask can hold one as FileRouteTaskContext.
 */
using System.Windows.Forms;

using PelvaVio.Core.Status;

namespace PelvaVio.Client.Common.Interfaces.Tasks
{
    public class FileRouterTask : IUITaskContext 
    {
       public FileRouterTask(IWin32Window owner) : base(owner, CommonTasks.FileRouter)
       {
       }

        public string BelnoRenInboxFolder { get; set; }
        public string BelnoRenRootFolder { get; set; }
        public string AutoFileTempFolder { get; set; }
        public string Filename { get; set; }
        public string SelectedClient { get; set; }
        public string SelectedFolder { get; set; }
        public bool IsConnectedDesktopAvailable { get; set; }
        public bool IsScanToPdfAvailable { get; set; }
        public bool IsToolbarIsAvailable { get; set; }
        public bool IsInboxAvailable { get; set; }
        public bool IsExiting { get; set; }
    }
}
