using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Core.EventBroker;
using System.Collections.Generic;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Brings together data, note, user, document and permission contexts for one item.
    /// </summary>
    public interface IItemDataDetails : IQBDataInfo, INoteContext, IHaveUserContext, IDocumentContext, IPermissionContext
    {
        StandardVariableCollection Details { get; }
        DataState State { get; }

        /// <summary>
        /// Create a document upload object for this item.  If there was an error creating
        /// the doc upload object, the <see cref="IDocumentContext.HasFile"/> value
        /// may be set to false, and <see cref="IDocumentContext.FileName"/> may be set
        /// to the empty string.  In this case, the caller should refresh the item
        /// data details and call CreateDocUpload again
        /// </summary>
        DocUpload CreateDocUpload();
        /// <summary>
        /// Details and State are read-only; Refresh or GetUpdated is the way to get newer data.
        /// </summary>
        string Folder { get; }
        void Refresh();
        QueueName Queue { get; }

        /// <summary>
        /// Gets the window title dynamic data
        /// </summary>
        IDynamicData WindowTitle { get; }
        IDynamicData ScanTitle { get; }
        /// <summary>
        /// Receives the documents and note together when the item is committed.
        /// </summary>
        void OnCommit(List<IDocument> documents, NoteInfo note);

        /// <summary>
        /// Returns an item object with newer data; the instance itself is not changed.
        /// </summary>
        IItemDataDetails GetUpdated();
        /// <summary>
        /// Compares items by identity, which can differ from reference equality.
        /// </summary>
        bool ItemEquals(IItemDataDetails details);
    }
}
