/*
 * Restarts the update download: it reads the current update, creates a managed temp file for the
 * package path and has the transfer manager build a download-update task, which it invokes with a
 * NullStatus rather than the control passed to Execute.
 */
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Log;
using PelvaVio.Core.Threading.Implementation;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
    public class ResumeUpdateCommand : ICommandWithStatus
    {
        internal ResumeUpdateCommand()
        {
        }

        public void Execute(IStatusAndControl control)
        {
            var info = Update.Get();
            var fileInfo = info.Package;

            var tempFile =
                ServiceManager.Instance
                    .Get<PelvaVio.Core.Services.IManagedTempFileService>()
                    .Create(fileInfo.PackagePath);

            var transferManager = ServiceManager.Instance.Get<ITransferManager>();
            transferManager.CreateDownloadUpdateTask(info, tempFile).Invoke(new NullStatus());
        }

		public void Dispose()
        {
        }

        static private readonly ILog Logger = LogManager.GetLogger();
    }
}
