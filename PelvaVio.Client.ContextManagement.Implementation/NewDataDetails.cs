/*
 * Describes an item that does not exist yet. Its documents and note live in the queue named by the
 * item's Id and are read and saved through the queue manager. Permissions come from the role
 * checked against the association folder. OnCommit binds queued documents and the note to that
 * folder and Id. GetUpdated asks the factory to rebuild the details, which can yield a different
 * class once the item's state has changed.
 */
using System;
using System.Collections.Generic;

using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.ContextManagement.Implementation {
    [Serializable]
    class NewDataDetails
        : IItemDataDetails
        , IQBDataInfo
        , INoteContext
        , IDocumentContext
        , IPermissionContext
        , IHaveUserContext
    {

        /// <summary>
        /// When DataDetailsFactory builds this class the folder is non-empty, since an empty folder
        /// gives the None state instead.
        /// </summary>
        private string _folder;
        private ItemObjectIdentifier _id;
        private PelvaVio.Client.ContextManagement.Interfaces.IApplicationContextDetails _details;
        private RoleInfo _role;

        public IItemDataDetails GetUpdated() {
            return ServiceManager.Instance.Get<IItemDataDetailsFactory>().Refresh(this);
        }

        public bool ItemEquals(IItemDataDetails details) {
            if (details == null) {
                return false;
            }

            // The argument must implement IQBDataInfo. Equality is by Id only, so details of
            // different classes for the same item compare equal.
            return ((IQBDataInfo)details).Id.Equals(Id);
        }

        internal NewDataDetails(IApplicationContextDetails details, string folder, ItemObjectIdentifier id, PelvaVio.Client.BusinessObjects.RoleInfo role) {
            _folder = folder;
            _details = details;
            _id = id;
            _role = role;
        }


        #region IBaseDataDetails Members

        public DocUpload CreateDocUpload() {
            var doc = DocUpload.New();

            doc.ParentId = Folder;
            // The description is set to the automatic naming marker rather than a given name.
            doc.Description = DocUpload.UseAutomaticNaming;

            return doc;
        }

        public IDocInfoEnumerator Documents {
            get {
                return DocInfoEnumerator.FromList(ServiceManager.Instance.Get<IQueueManager>().GetQueueContents(Queue));
            }
        }

        public string Folder {
            get {
                return _folder;
            }
        }

        public NoteInfo Note { 
            get {
                var note = QMgr.GetNote(Queue);
                return note;
            }
        }

        public void SaveNote(NoteInfo note) {
            QMgr.SaveNote(Queue, note);
        }

        /// <summary>
        /// When the item's queue is committed, the queued documents and note are tied to the new
        /// item: parented to its folder and tagged with its Id.
        /// </summary>
        public void OnCommit(List<IDocument> documents, NoteInfo note) {
            foreach (var doc in documents) {
                doc.ParentId = Folder;
                Id.Add(doc.Properties);
            }
            // A null note is skipped. Otherwise its ApplicationId is the sticky-note object type
            // value, a colon, then Id.AsId().
            if (null != note) {
                note.ParentId = Folder;
                note.ApplicationId = string.Format("{0}:{1}", PelvaVio.Core.Constants.ObjectTypes.QuickBooksTransactionStickyNoteId.Value, Id.AsId());
            }
        }


        public ItemObjectIdentifier Id {
            get {
                return _id;
            }
        }

        public StandardVariableCollection Details {
            get {
                // A new empty collection is returned on each call.
                return new DefaultStandardVariableCollection();
            }
        }

        public void Refresh() {

        }

        public DataState State {
            get {
                return DataState.New;
            }
        }

        public QueueName Queue {
            get {
                return _id.QueueName;
            }
        }
        #endregion

        #region IUserContext Members

        public bool Enabled {
            get {
                // State is always New, so Enabled is always true.
                return State != DataState.None;
            }
        }

        public bool Read {
            get {
                // DataDetailsFactory builds this class only with a non-null role whose User flag
                // is set.
                return _role.CanRead(Folder);
            }
        }

        public bool Write {
            get {
                return _role.CanWrite(Folder);
            }
        }

        public bool Delete {
            get {
                return _role.CanDelete(Folder);
            }
        }

        public bool Create {
            get {
                return _role.CanCreate(Folder);
            }
        }

        private static ILog Logger = LogManager.GetLogger();

        public IDynamicData WindowTitle {
            get {
                // The title is computed each time the dynamic data is evaluated. A context is
                // created from the application details' name, and the auto-text factory names the
                // object type. The result is an empty string when no handler is registered for
                // that application type.
                return new DynamicData(() => {
                    return ServiceManager.Instance.Get<IAutoTextFactory>().GetDisplayName(_details.CreateNew(_details.Name), this.Id.ObjectType);
                });
            }
        }

        /// <summary>
        /// Resolved on every access rather than held in a field, so no service instance is
        /// serialized with this object.
        /// </summary>
        private IQueueManager QMgr {
            get {
                return ServiceManager.Instance.Get<IQueueManager>();
            }
        }


        PelvaVio.Core.EventBroker.IUserContext PelvaVio.Core.EventBroker.IHaveUserContext.Context {
            get {
                // _details must also implement IHaveUserContext for this cast to succeed.
                return ((IHaveUserContext)_details).Context;
            }
        }

        #endregion

        public IApplicationContextDetails ApplicationDetails {
            get {
                return this._details;
            }
        }

        #region IBaseDataDetailsScan Members

        public IDynamicData ScanTitle {
            get {
                return new DynamicData(() => {
                    // Scans are named automatically, like uploads from CreateDocUpload.
                    return DocUpload.UseAutomaticNaming;
                });
            }
        }


        #endregion
    }
}
