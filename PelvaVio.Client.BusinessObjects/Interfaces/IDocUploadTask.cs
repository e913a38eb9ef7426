/*
 * Read-only view of an upload task. It gives the target queue, the inbox access rights, the inbox
 * folder id and count, and the document being uploaded, plus operation labels and an automatic
 * title.
 */
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.BusinessObjects.Interfaces
{
  public interface IDocUploadTask
  {
    QueueName Queue { get; }
    ISecurityAccess InboxAccess { get; }
    string InboxFolderId { get; }
    int InboxCount { get; }
    IDocument DocUpload { get; }
    string OperationType { get; }
    string OperationName { get; }
    string AutoTitle { get; }
  }
}
