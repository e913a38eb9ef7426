using System;
using System.Collections.Generic;
using Csla;
using BelnoRen;
using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// An editable stored document: its name and description are written back to the service on
    /// Save, and a deleted one is removed there.
    /// </summary>
    [Serializable]
    public class DocInfo : BusinessBase<DocInfo>
    {
        #region Proxy

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        private DocInfoReply _reply;

        private DocInfo()
        {
        }

        #region Properties

        public string Id
        {
            get { return _reply.Id; }
        }

        public string Name
        {
            get { return _reply.Name; }
            set
            {
                if (_reply.Name != value)
                {
                    _reply.Name = (value == null) ? value : value.Trim();
                    PropertyHasChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return _reply.Description; }
            set
            {
                if (_reply.Description != value)
                {
                    _reply.Description = value;
                    PropertyHasChanged("Description");
                }
            }
        }

        /// <summary>
        /// The link to the document that the service gives out, or null when it gives none.
        /// </summary>
        public string SimpleLinkView
        {
            get
            {
                GetDocumentLinkReply reply = Proxy.GetDocumentLink(new GetDocumentLinkRequest(Id));
                return reply.Success ? reply.LinkToDoc : null;
            }
        }

        /// <summary>
        /// The users who can open the document, display name to user id.
        /// </summary>
        public Dictionary<string, string> UserWithAccess
        {
            get
            {
                Dictionary<string, string> users = new Dictionary<string, string>();
                AccessUsersReply reply = Proxy.GetUsersWithAcess(new AccessUsersRequest(Id));
                if (reply.Items != null)
                {
                    foreach (AccessUserReply item in reply.Items)
                    {
                        users[item.DisplayName] = item.UserId;
                    }
                }
                return users;
            }
        }

        /// <summary>
        /// Emails the document's link to the users (ids) with the message.
        /// </summary>
        public void SendLink(string[] users, string message)
        {
            SendLinkReply reply = Proxy.SendLink(new SendLinkRequest(Id, users, message));
            ServerErrorException.Assert(reply.Success, reply.Error);
        }

        /// <summary>
        /// Copies the stored document into the folders of the given associations (each with its
        /// name and description); the first refusal of the service throws with its error.
        /// </summary>
        public void CopyTo(PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.TransactionAssociation[] associations)
        {
            CopyDocumentToReply reply = Proxy.CopyDocumentTo(new CopyDocumentToRequest(Id, associations));
            ServerErrorException.Assert(reply.Success, reply.Error);
        }

        /// <summary>
        /// A read-only view of this document's current values.
        /// </summary>
        public DocInfoInfo GetReadOnly()
        {
            return new DocInfoInfo(Copy(_reply));
        }

        protected override object GetIdValue()
        {
            return Id;
        }

        #endregion

        #region Factory Methods

        public static DocInfo FetchById(string id)
        {
            return DataPortal.Fetch<DocInfo>(id);
        }

        internal static DocInfo FromInfo(DocInfoInfo info)
        {
            return DataPortal.Fetch<DocInfo>(info.Reply);
        }

        /// <summary>
        /// Deletes the documents in one call; the first one the service refuses throws with its
        /// error.
        /// </summary>
        public static void DeleteAll(DocInfoInfo[] documents)
        {
            DeleteDocInfoRequest[] items = new DeleteDocInfoRequest[documents.Length];
            for (int i = 0; i < documents.Length; i++)
            {
                items[i] = new DeleteDocInfoRequest();
                items[i].Id = documents[i].Id;
            }
            Delete(items);
        }

        private static void Delete(DeleteDocInfoRequest[] items)
        {
            DeleteDocInfosReply reply = Proxy.DeleteDocInfos(new DeleteDocInfosRequest(items, false));
            foreach (DeleteDocInfoReply item in reply.Items)
            {
                ServerErrorException.Assert(item.Success, item.Error);
            }
        }

        #endregion

        #region Data Access

        private void DataPortal_Fetch(string id)
        {
            DataPortal_Fetch(DocInfoInfo.GetDocumentById(id).Reply);
        }

        /// <summary>
        /// Edits a copy, so the read-only view it came from keeps its values until refreshed.
        /// </summary>
        private void DataPortal_Fetch(DocInfoReply source)
        {
            _reply = Copy(source);
        }

        protected override void DataPortal_Update()
        {
            UpdateDocInfo2sReply reply = Proxy.UpdateDocInfos2(
                new UpdateDocInfo2sRequest(new DocInfoReply[] { _reply }, false));
            UpdateDocInfo2Reply item = reply.Items[0];
            ServerErrorException.Assert(item.Success, item.Error);
            if (item.Info != null)
            {
                _reply = item.Info;
            }
        }

        protected override void DataPortal_DeleteSelf()
        {
            DeleteDocInfoRequest request = new DeleteDocInfoRequest();
            request.Id = Id;
            Delete(new DeleteDocInfoRequest[] { request });
        }

        private static DocInfoReply Copy(DocInfoReply source)
        {
            DocInfoReply copy = new DocInfoReply();
            copy.Id = source.Id;
            copy.ParentId = source.ParentId;
            copy.Name = source.Name;
            copy.Description = source.Description;
            copy.FileExtension = source.FileExtension;
            copy.MimeType = source.MimeType;
            copy.Length = source.Length;
            copy.OriginalLength = source.OriginalLength;
            copy.Compressed = source.Compressed;
            copy.Chunks = source.Chunks;
            copy.ChunkSize = source.ChunkSize;
            copy.MD5CheckSum = source.MD5CheckSum;
            copy.CreatedOn = source.CreatedOn;
            return copy;
        }

        #endregion

        #region Validation Rules

        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(new RequiredValue(), "Name");
            ValidationRules.AddRule(new FileSystemCompatibleName(), "Name");
            ValidationRules.AddRule(new MaxLengthValue(255), "Name");
            ValidationRules.AddRule(new MaxLengthValue(512), "Description");
        }

        #endregion
    }
}
