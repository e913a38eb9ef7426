/*
 * Takes the resume files the base class has split into those matched with a document upload and
 * those without. It deletes the unmatched files and publishes each matched pair to the transfer
 * status service as a paused upload.
 */
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation.Transfers
{
  internal class AddPausedItemsCommand : GetDocUploadInfo
  {

    internal AddPausedItemsCommand(ManagedResumeFileList list)
      : base( list )
    {

    }

    protected override void Execute(List<KeyValuePair<IManagedResumeFile, DocUpload>> associated, List<IManagedResumeFile> unassociated)
    {
      // Unmatched files are deleted before any status is published, so only files with a matching
      // upload appear as paused.
      foreach (IManagedResumeFile resumeFile in unassociated)
        resumeFile.SafeDelete();

      foreach (KeyValuePair<IManagedResumeFile, DocUpload> pair in associated)
      {
        ServiceManager.Instance.Get<ITransferStatus>().UpdateStatus(new SimpleTransferInfo(pair.Value, pair.Key, TransferType.Upload, TransferStatusStates.Paused));
      }
    }
  }

}
