/*
 * A document task running in a user context. It exposes read, write, create and delete rights, a
 * queue, and an enumerator of documents. It can create an upload, refresh, request an attachment
 * and return its folder id.
 */
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.BusinessObjects.Interfaces
{
  public interface IDocManagementTask : IHaveUserContext
  {
    bool Read { get; }
    bool Write { get; }
    bool Create { get;  }
    bool Delete { get; }
    string OperationName { get; }
    string OperationType { get; }
    QueueName Queue { get; }
    IDocInfoEnumerator Documents { get; }
    bool Enabled { get; }

    DocUpload CreateDocUpload();
    void Refresh();

    void RequestAttach();

    string GetFolderId();
  }
}
