/*
 * Represents an application item that already exists, and caches its variable collection,
 * documents and note. The variable collection is built on first read of Details through the auto
 * text factory, and the documents and note are loaded on first read of Documents or Note. Both
 * loads use the same lock. The folder is looked up in the access context on every read, and
 * OnCommit, CreateDocUpload and the permission flags all use it. OnCommit fills in the folder, the
 * identifier properties and any automatic names on documents and a dirty note before they are
 * saved.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Tasks;
using PelvaVio.Client.ContextManagement.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Constants;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.ContextManagement.Implementation {
    [Serializable]
    class ExistingDataDetails : IItemDataDetails {
        private readonly ILog Logger = LogManager.GetLogger();

        private IApplicationContextDetails _details;
        private ItemObjectIdentifier _id;
        private IDocInfoEnumerator _documents;
        private NoteInfo _note;
        private StandardVariableCollection _collection;
        /// <summary>
        /// Guards the lazy creation of _collection and the loading of _documents and _note. It is
        /// created in the constructor, so every instance has one.
        /// </summary>
        private object _lock;
        private RoleInfo _role;

        internal ExistingDataDetails(IApplicationContextDetails details, ItemObjectIdentifier id, RoleInfo role) {
            _details = details;
            _id = id;
            _lock = new object();
            _role = role;
        }

        #region IItemDataDetails Members
        public StandardVariableCollection Details {
            get {
                lock (_lock) {
                    // Built only once: later reads return the cached collection, even if the
                    // factory would now produce a different one.
                    if (null == _collection) {
                        try {
                            _collection = ServiceManager.Instance.Get<IAutoTextFactory>().CreateCollection(_details.CreateNew(_details.Name), Id);
                        } catch (Exception ex) {
                            // On failure this falls back to a default collection, so Details never
                            // returns null here. Because _collection is then non-null, the factory
                            // is not called again.
                            Logger.Warn("Could not get auto text", ex);
                            _collection = new DefaultStandardVariableCollection();
                        }
                    }
                }
                return _collection;
            }
        }

        public bool ItemEquals(IItemDataDetails details) {
            if (null == details) return false;
            // Only identifiers are compared, so two details objects for the same Id are equal
            // whatever else differs.
            return details.Id.Equals(Id);
        }

        public ItemObjectIdentifier Id { get { return _id; } }

        public void OnCommit(List<IDocument> documents, NoteInfo note) {
            foreach (var doc in documents) {
                // Folder is looked up in the access context again for each document.
                doc.ParentId = Folder;

                Id.Add(doc.Properties);
                // Only a name or description still equal to the automatic-naming placeholder is
                // replaced: the name with the current scan title, the description with
                // Details.Description.
                if (string.Compare(doc.Name, DocUpload.UseAutomaticNaming) == 0) doc.Name = ScanTitle.Text;
                if (string.Compare(doc.Description, DocUpload.UseAutomaticNaming) == 0) doc.Description = Details.Description;
            }

            // A note is changed only if it is non-null and dirty; a clean note keeps its parent,
            // description and application id.
            if (null != note && note.IsDirty) {
                note.ParentId = Folder;
                note.Description = WindowTitle.Text;
                // The application id is the sticky-note object type value, a colon, then
                // Id.AsId().
                note.ApplicationId = string.Format("{0}:{1}", ObjectTypes.QuickBooksTransactionStickyNoteId.Value, Id.AsId());
            }
        }

        public IItemDataDetails GetUpdated() {
            // The factory decides what comes back, which may be another instance, so callers
            // should use the returned object.
            return ServiceManager.Instance.Get<IItemDataDetailsFactory>().Refresh(this);
        }

        #endregion

        #region IQBDataInfo Members

        public void SaveNote(NoteInfo note) {
            note.Description = WindowTitle.Text;

            // The note is saved through the queue manager on an immediate queue for this item's
            // user context.
            QMgr.SaveNote(Queue, note);
        }

        AccessContext Context {
            get { return ServiceManager.Instance.Get<IContextManager>()[_details].Access; }
        }

        public string Folder {
            get {
                string path = null;
                // The boolean result is not checked, so callers get whatever path comes back
                // through the out parameter, possibly null.
                Context.TryGetAssociationFolder(Id.ObjectType, out path);

                return path;
            }
        }

        public DocUpload CreateDocUpload() {
            var result = DocUpload.New();
            result.ParentId = Folder;

            Id.Add(result.Properties);
            result.Description = Details.Description;

            return result;
        }

        public IDynamicData WindowTitle {
            // The delegate reads Details only when the dynamic value is evaluated, not when this
            // property is read.
            get { return new DynamicData(delegate { return Details.WindowTitle; }); }
        }

        public IDynamicData ScanTitle {
            get {
                return new DynamicData(delegate { return Details.ScanTitle; });
            }
        }

        public IDocInfoEnumerator Documents {
            get {
                GetInfo();
                return _documents;
            }
        }

        public NoteInfo Note {
            get {
                GetInfo();
                return _note;
            }
        }

        public void Refresh() {
            RefreshInfo();
        }

        public DataState State => DataState.Existing;

        public QueueName Queue {
            get { return new ImmediateQueue(_details.Context); }
        }
        #endregion

        #region Private Members

        void GetInfo() {
            lock (_lock) {
                // Loads only while either value is still null; once both are set, only Refresh
                // reloads them.
                if (null != _note && null != _documents) return;

                // RefreshInfo takes the same lock again, which is allowed because C# locks are
                // reentrant on one thread.
                RefreshInfo();
            }
        }

        void RefreshInfo() {
            lock (_lock) {
                Context.TryGetAssociatedItems(this, out _documents, out _note);
                // A freshly loaded note is marked clean, so OnCommit does not treat it as edited.
                if (null != _note) _note.IsDirty = false;
            }
        }

        IApplicationContext Database { get { return ServiceManager.Instance.Get<IContextManager>()[_details].Current; } }

        IQueueManager QMgr { get { return ServiceManager.Instance.Get<IQueueManager>(); } }


        #endregion
        public bool Enabled => State != DataState.None;

        /// <summary>
        /// Each permission flag looks up the folder again and asks the role about it.
        /// </summary>
        public bool Create => _role.CanCreate(Folder);

        public bool Delete => _role.CanDelete(Folder);

        public bool Read => _role.CanRead(Folder);

        public bool Write => _role.CanWrite(Folder);

        #region IHaveUserContext Members

        IUserContext IHaveUserContext.Context { get { return _details.Context; } }

        #endregion

        public IApplicationContextDetails ApplicationDetails {
            get {
                return _details;
            }
        }
    }
}
