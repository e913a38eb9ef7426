/*
 * Holds the server-side state for one business record's document folder and inbox: folder and
 * inbox ids, access rights, document and inbox counts, and sticky-note status. Fetch builds a
 * request from the application context and metadata, then either calls the server through the data
 * portal or assumes full access and zero counts. Display names fall back to generated texts built
 * from the object type and context name. The object also produces the task adapters used by
 * document viewing, upload and note editing, each reading its data back from this instance.
 * Delete, rename, refresh and note save go through the vault client and raise property change
 * notifications.
 */
#region " Usings "

using System;
using System.Collections.Generic;
using Csla;
using BelnoRen.Client;
using BelnoRen.Rest;
using PelvaVio.Client.BusinessObjects.Interfaces;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

#endregion

namespace PelvaVio.Client.BusinessObjects {
    /// <summary>
    /// A serializable CSLA business object. Its properties read and write through the request and
    /// reply DTOs rather than fields of their own.
    /// </summary>
    [Serializable]
    public class ItemDetailInfo : BusinessBase<ItemDetailInfo>, IHaveUserContext, INoteEditTask
    {
        #region " Fields "

        private static readonly ILog Logger = LogManager.GetLogger();
        /// <summary>
        /// Request used for fetching. It holds the lookup id, folder ids and the current metadata.
        /// </summary>
        private ItemDetailRequest _request;
        /// <summary>
        /// Server reply. It holds folder and inbox ids, raw access values and the counts.
        /// </summary>
        private ItemDetailReply _reply;
        private string _appContextName;

        /// <summary>
        /// Both names start as the resource default. The AutoName and AutoDescription setters
        /// replace null with generated names.
        /// </summary>
        private string _autoTitle = Resources.UseAutomaticNaming;
        private string _autoDesc = Resources.UseAutomaticNaming;

        #endregion

        #region " Constructors/Destructors/Factories "

        /// <summary>
        /// Parameterless constructor for the data portal path. The fields are then replaced by
        /// DataPortal_Fetch.
        /// </summary>
        private ItemDetailInfo() {
            _request = new ItemDetailRequest();
            _request.MetaData = new MetaData();
            _reply = new ItemDetailReply();
        }

        /// <summary>
        /// Builds an existing, unchanged object from a locally built reply, with no server call.
        /// </summary>
        private ItemDetailInfo(ItemDetailRequest request, ItemDetailReply reply) {
            MarkOld();
            MarkClean();
            _request = request;
            _reply = reply;
        }
        #endregion

        #region " Public Interface "

        public string ObjectType { get { return MetaData.ObjectType; } }
        public string ApplicationId { get { return MetaData.ApplicationId; } }
        public MetaData MetaData { get { return _request.MetaData; } }

        public string FolderId { get { return _reply.FolderId; } }
        /// <summary>
        /// A new access wrapper is built from the raw reply value on each read.
        /// </summary>
        public ISecurityAccess FolderAccess { get { return new AccessString(_reply.FolderAccess); } }
        public string InboxId { get { return _reply.InboxId; } }
        public ISecurityAccess InboxAccess { get { return new AccessString(_reply.InboxAccess); } }
        public uint DocCount {
            get { return _reply.DocCount; }
            protected set {
                _reply.DocCount = value;
                PropertyHasChanged("DocCount");
            }
        }

        public StickyNoteStatus NoteStatus {
            get { return _reply.NoteStatus; }
            protected set {
                _reply.NoteStatus = value;
                PropertyHasChanged("NoteStatus");
            }
        }

        public uint InboxCount {
            get { return _reply.InboxCount; }
            protected set {
                _reply.InboxCount = value;
                PropertyHasChanged("InboxCount");
            }
        }

        /// <summary>
        /// Not threaded, and seeded with DocCount, so reading Count needs no server call. Pages are
        /// still fetched from the server.
        /// </summary>
        public IDocInfoEnumerator GetDocuments() {
            var criteria = new DocInfoRequestCriteria {
                ParentId = FolderId,
                MetaData = MetaData
            };
            return new DocInfoEnumerator(false, DocCount, criteria, DocumentOrdering.CreatedOn, SortDirection.Ascending);
        }

        public BrowserInfo GetInbox() {
            // Falls back to the default inbox when no inbox id is known.
            return InboxId != null ? BrowserInbox.Get(InboxId) : BrowserInbox.Get();
        }

        protected string AutoName {
            get { return _autoTitle ?? string.Empty; }
            // Null falls back to a name generated from ObjectType and the context name, so
            // _appContextName must already be set.
            set { _autoTitle = value ?? Resources.AutoName(ObjectType, _appContextName); }
        }

        public string AutoDescription {
            get { return _autoDesc ?? string.Empty; }
            // The null fallback is built from AutoName, so AutoName has to be assigned first.
            set { _autoDesc = value ?? Resources.AutoDescription(AutoName, _appContextName); }
        }

        public string DocumentAutoName { get { return Resources.DocumentAutoName(_autoTitle, _appContextName); } }

        public string NoteAutoName { get { return Resources.NoteAutoName(_autoTitle, _appContextName); } }

        public void Refresh() {
            // Re-fetches with the stored request, which replaces the reply and its counts, then
            // notifies for the three values that may have changed.
            DataPortal_Fetch(_request);
            foreach (var prop in new[] { "DocCount", "InboxCount", "NoteStatus" }) {
                PropertyHasChanged(prop);
            }
        }

        public void DeleteAll() {
            var req = new DeleteItemDetailRequest(FolderId, MetaData);
            var reply = Proxy.DeleteItemDetail(req);
            // A null reply throws. An unsuccessful reply is logged and also throws, so the counts
            // below change only after success.
            ServerCommunicationErrorException.Assert(reply != null);

            if (!reply.Success) {
                Logger.Error(reply.Error);
                throw new ServerCommunicationErrorException();
            }

            // Counts are reset locally instead of being re-fetched.
            DocCount = 0;
            NoteStatus = StickyNoteStatus.None;
            PropertyHasChanged("DocCount");
            PropertyHasChanged("NoteStatus");
        }

        public void ChangeIdentity(MetaData metaData, string newTitle, string newDescription) {
            // Order matters: a null description is generated from AutoName.
            AutoName = newTitle;
            AutoDescription = newDescription;

            // Sends both the current metadata from _request and the new metadata for the same
            // folder, with the generated document name and description.
            var req = new ChangeItemDetailRequest(FolderId, _request.MetaData, FolderId, metaData, DocumentAutoName, AutoDescription);
            var reply = Proxy.ChangeItemDetail(req);
            ServerCommunicationErrorException.Assert(reply != null);

            if (!reply.Success) {
                Logger.Error(reply.Error);
                throw new ServerCommunicationErrorException();
            }

            // Local metadata is replaced only after the server accepts the change, and a clone is
            // stored.
            _request.MetaData = metaData.Clone();
        }

        protected override object GetIdValue() {
            // Identity combines the lookup id and the metadata's string form, separated by "::".
            return string.Format("{0}::{1}", _request.LookupId, _request.MetaData);
        }
        #endregion

        #region " Factory Method "

        /// <summary>
        /// Always fetches from the server.
        /// </summary>
        public static ItemDetailInfo Fetch(AppContext context, MetaData metaData, string title, string desc) { return Fetch(context, metaData, title, desc, true); }

        public static ItemDetailInfo Fetch(AppContext context, MetaData metaData, string title, string desc, bool fetch) {
            string ignored;
            // The out value from LookupFolder for this object type becomes the request's FolderId.
            context.LookupFolder(metaData.ObjectType, out ignored);


            var request = new ItemDetailRequest {
                LookupId = context.LookupId,
                FolderId = ignored,
                InboxId = context.InboxFolderId,
                MetaData = metaData.Clone()
            };

            ItemDetailInfo info;

            // Assumes full access and zero counts.
            if (!fetch) {
                // if we're not supposed to get data, then we're probably workflow attaching
                // just setup the reply with some best guesses
                var reply = new ItemDetailReply {
                    FolderId = request.FolderId,
                    FolderAccess = AccessString.FullAccess,
                    InboxId = request.InboxId,
                    InboxAccess = AccessString.FullAccess,
                    InboxCount = 0,
                    DocCount = 0,
                    NoteStatus = StickyNoteStatus.None
                };
                info = new ItemDetailInfo(request, reply);
            } else {
                // The data portal creates the object and fills it through DataPortal_Fetch with
                // this request.
                info = DataPortal.Fetch<ItemDetailInfo>(request);
            }

            // The context name is set before the names because their null fallbacks use it.
            info._appContextName = context.Name;
            info.AutoName = title;
            info.AutoDescription = desc;

            return info;
        }

        #endregion

        #region " Data Access "

        private static IVaultApplicationClient Proxy { get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); } }

        protected override void DataPortal_Fetch(object obj) {
            // Only an ItemDetailRequest is accepted.
            if (!(obj is ItemDetailRequest)) {
                throw new ArgumentException();
            }

            var request = (ItemDetailRequest)obj;

            var reply = Proxy.GetItemDetailInfo(request);
            ServerCommunicationErrorException.Assert(reply != null);

            if (!reply.Success) {
                Logger.Error(reply.Error);
                throw new ServerCommunicationErrorException();
            }

            // Both fields are replaced only after a successful reply, so a failed fetch keeps the
            // previous state.
            _request = request;
            _reply = reply;
        }
        #endregion

        #region "Custom Threading Classes"

        /// <summary>
        /// A user context identified by the lookup id. Equality compares ids ordinally, ignoring
        /// case.
        /// </summary>
        private class UserContext : IUserContext, IEquatable<IUserContext> {
            private readonly string _id;
            public UserContext(string id) { _id = id; }
            public override string ToString() { return _id; }
            bool IEquatable<IUserContext>.Equals(IUserContext other) {
                return other != null && StringComparer.OrdinalIgnoreCase.Equals(ToString(), other.ToString());
            }
        }

        /// <summary>
        /// Adapter for document viewing. It forwards each member to the owning details object, and
        /// Enabled mirrors folder read access.
        /// </summary>
        private class DocViewTask : IDocManagementTask, IHaveUserContext {
            private readonly ItemDetailInfo _details;
            private readonly Action<IDocManagementTask> _showAttach;
            public DocViewTask(ItemDetailInfo details, Action<IDocManagementTask> showAttach) {
                _details = details;
                _showAttach = showAttach;
            }
            IUserContext IHaveUserContext.Context { get { return _details.Context; } }
            bool IDocManagementTask.Read { get { return _details.FolderAccess.Read; } }
            bool IDocManagementTask.Write { get { return _details.FolderAccess.Write; } }
            bool IDocManagementTask.Create { get { return _details.FolderAccess.Create; } }
            bool IDocManagementTask.Delete { get { return _details.FolderAccess.Delete; } }
            bool IDocManagementTask.Enabled { get { return _details.FolderAccess.Read; } }
            QueueName IDocManagementTask.Queue { get { return new ImmediateQueue(_details.Context); } }
            string IDocManagementTask.OperationName { get { return _details.DocumentAutoName; } }
            string IDocManagementTask.OperationType { get { return _details.AutoDescription; } }
            /// <summary>
            /// Each read creates a new enumerator with an empty page cache.
            /// </summary>
            IDocInfoEnumerator IDocManagementTask.Documents { get { return _details.GetDocuments(); } }
            void IDocManagementTask.Refresh() { _details.Refresh(); }
            DocUpload IDocManagementTask.CreateDocUpload() { return _details.CreateDocUpload(); }
            /// <summary>
            /// Hands this task to the callback supplied when the task was created.
            /// </summary>
            void IDocManagementTask.RequestAttach() { _showAttach(this); }

            #region Internal Bakwards Compatibility
            public string GetFolderId() { return _details.FolderId; }
            #endregion
        }

        private class DocUploadTask : IDocUploadTask {
            private readonly ItemDetailInfo _details;
            private readonly DocUpload _upload;
            public DocUploadTask(ItemDetailInfo details) {
                _details = details;
                // The upload is created once here, so every read of DocUpload returns the same
                // object.
                _upload = _details.CreateDocUpload();
            }
            QueueName IDocUploadTask.Queue { get { return new ImmediateQueue(_details.Context); } }
            ISecurityAccess IDocUploadTask.InboxAccess { get { return _details.InboxAccess; } }
            string IDocUploadTask.InboxFolderId { get { return _details.InboxId; } }
            /// <summary>
            /// The unsigned count is cast to int for the interface.
            /// </summary>
            int IDocUploadTask.InboxCount { get { return (int)_details.InboxCount; } }
            IDocument IDocUploadTask.DocUpload { get { return _upload; } }
            string IDocUploadTask.OperationName { get { return _details.DocumentAutoName; } }
            string IDocUploadTask.OperationType { get { return _details.AutoDescription; } }
            string IDocUploadTask.AutoTitle { get { return _details.DocumentAutoName; } }
        }
        #endregion

        #region Implementation of INoteEditTask

        public NoteInfo Note {
            get {
                NoteInfo note = null;
                // The lookup depends on the metadata version: version 1 uses the application id,
                // and version 2 uses record type and record id.
                if (MetaData.Version == 1) {
                    note = NoteInfo.FetchByApplicationId(FolderId, ApplicationId);
                } else if (MetaData.Version == 2) {
                    note = NoteInfo.FetchByRecordTypeRecordId(FolderId, MetaData.RecordType, MetaData.RecordId);
                }

                // A missing name or description is filled with the generated note name and auto
                // description.
                note.Name = note.Name ?? NoteAutoName;
                note.Description = note.Description ?? AutoDescription;
                return note;
            }
        }

        public DocUpload CreateDocUpload() {
            DocUpload info = DocUpload.New();
            info.ParentId = FolderId;
            info.Name = DocumentAutoName;
            info.Description = AutoDescription;
            info.SetMetaData(MetaData);
            // Marked clean after the defaults are filled, so the new upload starts with no pending
            // changes.
            info.MarkClean();

            return info;
        }

        public void SaveNote(NoteInfo note) {
            // Only a non-null note with unsaved changes is applied and saved.
            if (note != null && note.IsDirty) {
                note.ApplyEdit();
                note.Save();
                // No content gives None; otherwise the Urgent flag chooses Urgent or NotUrgent.
                NoteStatus = !note.HasContent ? StickyNoteStatus.None : note.Urgent ? StickyNoteStatus.Urgent : StickyNoteStatus.NotUrgent;
            }
        }

        #endregion

        #region Implementation of IHaveUserContext

        /// <summary>
        /// A new context object is returned on each read, and comparisons use the lookup id.
        /// </summary>
        public IUserContext Context { get { return new UserContext(_request.LookupId); } }
        public IDocManagementTask CreateDocManagementTask(Action<IDocManagementTask> showAttach) { return new DocViewTask(this, showAttach); }
        public IDocUploadTask CreateDocUploadTask() { return new DocUploadTask(this); }

        #endregion

        #region Implementation of ITitleTask

        string INoteEditTask.ContextTitle { get { return NoteAutoName; } }
        string INoteEditTask.ContextSubTitle { get { return AutoDescription; } }

        #endregion

        #region Implementation of ISecurityContextTask

        bool INoteEditTask.Enabled { get { return FolderAccess.Read; } }
        bool INoteEditTask.Read { get { return FolderAccess.Read; } }
        /// <summary>
        /// Write permission in the note task comes from the folder's Create right.
        /// </summary>
        bool INoteEditTask.Write { get { return FolderAccess.Create; } }
        #endregion
    }
}
