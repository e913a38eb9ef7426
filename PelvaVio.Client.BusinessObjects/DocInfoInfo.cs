using System;
using Csla;
using BelnoRen;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// A read-only view of one stored document, as listed by the service. Documents still waiting
    /// in a pending queue are shown through the same class, keyed by their queue id.
    /// </summary>
    [Serializable]
    public class DocInfoInfo : ReadOnlyBase<DocInfoInfo>
    {
        #region Proxy

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        private readonly DocInfoReply _reply;

        #region Constructors

        internal DocInfoInfo(DocInfoReply reply)
        {
            _reply = reply;
        }

        /// <summary>
        /// A queued document, not yet on the service: its id is its key in the queue.
        /// </summary>
        internal DocInfoInfo(string id, IDocument document)
        {
            _reply = new DocInfoReply();
            _reply.Id = id;
            _reply.ParentId = document.ParentId;
            _reply.Name = document.Name;
            _reply.Description = document.Description;
            _reply.FileExtension = document.FileExtension;
            _reply.CreatedOn = DateTime.Now;
            IUploadComputedDetails details = document as IUploadComputedDetails;
            if (details != null)
            {
                _reply.OriginalLength = details.OriginalLength;
                _reply.Length = details.Length;
                _reply.Chunks = details.Chunks;
                _reply.ChunkSize = details.ChunkSize;
                _reply.Compressed = details.Compressed;
                _reply.MimeType = details.MimeType;
                _reply.MD5CheckSum = details.MD5CheckSum;
            }
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return _reply.Id; }
        }

        public string ParentId
        {
            get { return _reply.ParentId; }
        }

        public string Name
        {
            get { return _reply.Name; }
        }

        public string Description
        {
            get { return _reply.Description; }
        }

        public string FileExtension
        {
            get { return _reply.FileExtension; }
        }

        public DateTime CreatedOn
        {
            get { return _reply.CreatedOn; }
        }

        public long OriginalLength
        {
            get { return _reply.OriginalLength; }
        }

        public long Length
        {
            get { return _reply.Length; }
        }

        public int Chunks
        {
            get { return _reply.Chunks; }
        }

        public int ChunkSize
        {
            get { return _reply.ChunkSize; }
        }

        public bool Compressed
        {
            get { return _reply.Compressed; }
        }

        /// <summary>
        /// The service's checksum of the stored bytes, base64.
        /// </summary>
        public string MD5CheckSum
        {
            get { return _reply.MD5CheckSum; }
        }

        internal DocInfoReply Reply
        {
            get { return _reply; }
        }

        /// <summary>
        /// The extension without its leading dot ("pdf").
        /// </summary>
        public string FileExtensionNoDot
        {
            get { return (FileExtension ?? string.Empty).TrimStart('.'); }
        }

        /// <summary>
        /// False while the document is still being uploaded, or when its upload never finished:
        /// the service gives the checksum only of stored bytes.
        /// </summary>
        public bool HasCompleted
        {
            get { return !string.IsNullOrEmpty(MD5CheckSum); }
        }

        // The service sends no rights with a document; it checks them on each change.

        public bool CanWrite
        {
            get { return true; }
        }

        public bool CanDelete
        {
            get { return true; }
        }

        public bool CanRead
        {
            get { return true; }
        }

        /// <summary>
        /// The service keeps no mark of a generated name or description with a stored document,
        /// so a listed document reports both as given by its user.
        /// </summary>
        public bool HasAutoName
        {
            get { return false; }
        }

        public bool HasAutoDescription
        {
            get { return false; }
        }

        /// <summary>
        /// The link the service gives out for downloading the current version, or null when it
        /// gives none.
        /// </summary>
        public string DownloadContentUri
        {
            get
            {
                GetDocumentLinkReply reply = Proxy.GetDocumentLink(new GetDocumentLinkRequest(Id));
                return reply.Success ? reply.LinkToDoc : null;
            }
        }

        protected override object GetIdValue()
        {
            return Id;
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// An editable copy of this document; saving it does not change this view.
        /// </summary>
        public DocInfo GetWriteable()
        {
            return DocInfo.FromInfo(this);
        }

        /// <summary>
        /// Asks the service for the one document with the given id ("Document:..."); throws
        /// ObjectNotFound when there is none.
        /// </summary>
        public static DocInfoInfo GetDocumentById(string id)
        {
            DocInfoRequestCriteria criteria = new DocInfoRequestCriteria();
            criteria.Id = id;
            PagedDocInfoReply reply = Proxy.GetPagedDocInfos(
                new PagedDocInfoRequest(criteria, SortDirection.Ascending, DocumentOrdering.CreatedOn, 0, 1));
            if (reply.Items == null || reply.Items.Length == 0)
            {
                throw new ObjectNotFound();
            }
            return new DocInfoInfo(reply.Items[0]);
        }

        #endregion
    }
}
