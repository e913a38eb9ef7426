/*
 * Exposes the documents of one context to COM callers. The list is fetched lazily from a subclass
 * and cached, and attach, move and copy operations run through uploads that the subclass creates.
 * Refresh drops the cache and lets the subclass reload its context, so the next read fetches a
 * fresh list. Each attach, move and copy method asserts its own Can check and then refreshes. The
 * inbox subclass works from a browser object. When it can't get one, it behaves as an empty list
 * that refuses uploads.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Client.Communications;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Core.Configuration;
using PelvaVio.Core.Log;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using CommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
    /// <summary>
    /// With ClassInterfaceType.None, COM sees this class only through the interfaces it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public abstract class AbstractDocumentList
        : ComInstanceBase, Interop.PelvaVio.Client.SDK.IContextDocumentList, IRefreshContext
    {
        private IDocInfoEnumerator _documents;
        private bool _refreshing;

        protected abstract void RefreshContext();
        protected abstract IDocInfoEnumerator GetDocuments();
        protected abstract DocUpload CreateUpload();

        /// <summary>
        /// The _refreshing flag turns a nested Refresh during RefreshContext into a no-op. The
        /// finally block resets the flag even when RefreshContext throws.
        /// </summary>
        public void Refresh()
        {
            if(!_refreshing)
            {
                _refreshing = true;
                try
                {
                    ClearCached();
                    RefreshContext();
                }
                finally
                {
                    _refreshing = false;
                }
            }
        }

        /// <summary>
        /// Subclasses can override this to drop more cached state. The base class drops only the
        /// enumerator.
        /// </summary>
        protected virtual void ClearCached()
        {
            _documents = null;
        }

        protected IDocInfoEnumerator Documents
        {
            // The enumerator is fetched on first use after a clear, and Count, SortOrder and the
            // lookups all share it.
            get { return _documents ?? (_documents = GetDocuments()); }
        }

        public abstract int Count { get; }

        public Interop.PelvaVio.Client.SDK.DocumentSortOrder SortOrder
        {
            get
            {
                // Direction and field are combined as flags. For example, Desc sorted by Name
                // gives Descending|Name, and Size adds no field flag.
                var sdksort = Documents.SortDirection == SortDirection.Desc
                                ? Interop.PelvaVio.Client.SDK.DocumentSortOrder.Descending
                                : Interop.PelvaVio.Client.SDK.DocumentSortOrder.Ascending;
                switch(Documents.SortedBy)
                {
                case CommonTypes.DocumentOrdering.CreatedOn:
                    sdksort |= Interop.PelvaVio.Client.SDK.DocumentSortOrder.Date;
                    break;
                case CommonTypes.DocumentOrdering.Name:
                    sdksort |= Interop.PelvaVio.Client.SDK.DocumentSortOrder.Name;
                    break;
                case CommonTypes.DocumentOrdering.Size:
                    break;
                }
                return sdksort;
            }
            // The sort is set on the cached enumerator only. After ClearCached, the next
            // enumerator comes fresh from GetDocuments.
            set
            {
                Documents.SortDirection = ((value & Interop.PelvaVio.Client.SDK.DocumentSortOrder.Descending) ==
                                           Interop.PelvaVio.Client.SDK.DocumentSortOrder.Descending)
                                              ? SortDirection.Desc
                                              : SortDirection.Ascending;
                // Date wins over Name when both flags are set, and neither flag selects Size,
                // which matches the getter's output for Size.
                if (0 != (value & Interop.PelvaVio.Client.SDK.DocumentSortOrder.Date))
                {
                    Documents.SortedBy = CommonTypes.DocumentOrdering.CreatedOn;
                }
                else if (0 != (value & Interop.PelvaVio.Client.SDK.DocumentSortOrder.Name))
                {
                    Documents.SortedBy = CommonTypes.DocumentOrdering.Name;
                }
                else
                {
                    Documents.SortedBy = CommonTypes.DocumentOrdering.Size;
                }
            }
        }

        public Interop.PelvaVio.Client.SDK.IContextDocument TryGetById(string id)
        {
            // This is a linear scan; the first matching Id wins, and each hit is wrapped in a new
            // ContextDocument.
            foreach (var itor in Documents)
            {
                if (itor.Id == id)
                    return new ContextDocument(this, itor);
            }
            return null;
        }

        public Interop.PelvaVio.Client.SDK.IContextDocument TryGetByOrdinal(int ordinal)
        {
            DocInfoInfo result;
            // A negative ordinal wraps to a large unsigned value, for example -1 to 4294967295,
            // before TryGetItem sees it.
            if (Documents.TryGetItem((uint) ordinal, out result))
            {
                return new ContextDocument(this, result);
            }
            return null;
        }
        
        public abstract string AutoName { get; }
        public abstract string AutoDescription { get; }
        public abstract bool CanAttach { get; }

        /// <summary>
        /// Builds one upload through the subclass, replaces a null title or description with the
        /// list's auto values, and takes the extension with its dot, so a.pdf gives .pdf. It then
        /// hands the upload to the queue manager with the caller's progress monitor and returns the
        /// upload's Id.
        /// </summary>
        protected string AttachDocument(QueueName queue, string title, string description, string fileName,
                                Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            Check.Assert<InvalidOperationException>(CanAttach);
            var upload = CreateUpload();
            upload.Name = title ?? AutoName;
            upload.Description = description ?? AutoDescription;
            upload.FileExtension = System.IO.Path.GetExtension(fileName);
            upload.DocAttachments.Add(DocAttachment.New(fileName));
            ServiceManager.Instance.Get<IQueueManager>().Upload(
                new TransferStatus(progress),
                queue,
                upload);
            return upload.Id;
        }

        public void AttachDocument(string title, string description, string fileName,
                                   Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            AttachDocumentWithResult(title, description, fileName, progress);
        }

        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachDocumentWithResult(string title, string description, string fileName,
            Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            Check.Assert<InvalidOperationException>(CanAttach);
            // The result list holds the single upload Id and refers back to this list for
            // refreshing.
            var add = new UploadDocumentList((IRefreshContext)this, new[] { AttachDocument(new ImmediateQueue(), title, description, fileName, progress) });
            Refresh();
            return add;
        }

        public void AttachDocuments(string description, string[] fileNames, Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            AttachDocumentsWithResult(description, fileNames, progress);
        }

        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachDocumentsWithResult(string description, string[] fileNames, Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            Check.Assert<InvalidOperationException>(CanAttach);
            var uploadids = new System.Collections.Generic.List<string>();
            // Each file gets its own silent immediate queue and uses its file name without
            // directories as the title, so C:\docs\a.pdf becomes a.pdf. Ids are collected in input
            // order, and an empty array still ends in a Refresh.
            foreach (var itor in fileNames)
            {
                uploadids.Add(AttachDocument(
                    new ImmediateQueue().MakeSilent(),
                    System.IO.Path.GetFileName(itor),
                    description,
                    itor,
                    progress));
            }
            var add = new UploadDocumentList((IRefreshContext)this, uploadids.ToArray());
            Refresh();
            return add;
        }

        /// <summary>
        /// An online document carries a URI instead of an attachment and is saved directly instead
        /// of being queued. A null title or description is not replaced by the auto values. A URI
        /// ending in report.docx gives the extension .docx.
        /// </summary>
        protected string AttachOnlineDocument(string title, string description, string uri)
        {
            Check.Assert<InvalidOperationException>(CanAttach);
            var upload = CreateUpload();
            upload.Name = title;
            upload.Description = description;
            upload.FileExtension = System.IO.Path.GetExtension(uri);
            upload.DocumentUri = uri;
            return upload.Save().Id;
        }

        public void AttachOnlineDocument(string title, string description, string uri, Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            AttachOnlineDocumentWithResult(title, description, uri, progress);
        }

        public Interop.PelvaVio.Client.SDK.IUploadDocumentList AttachOnlineDocumentWithResult(string title, string description, string uri, Interop.PelvaVio.Client.SDK.IProgressMonitor progress)
        {
            Check.Assert<InvalidOperationException>(CanAttach);
            var add = new UploadDocumentList((IRefreshContext)this, new[] {AttachOnlineDocument(title, description, uri)});
            Refresh();
            return add;
        }

        public bool CanMoveDocumentHere(Interop.PelvaVio.Client.SDK.IContextDocument document)
        {
            // Moving requires that the source can be deleted and is this implementation's
            // ContextDocument. Copying drops the delete requirement.
            return CanAttach && document.CanDelete && document is ContextDocument;
        }

        public void MoveDocumentHere(Interop.PelvaVio.Client.SDK.IContextDocument document)
        {
            Check.Assert<InvalidOperationException>(CanMoveDocumentHere(document));
            // The move record is built from an upload for this list, so it targets this list's
            // record, and it takes over the source document's Id.
            var move = MoveDocument.FromDocUpload(CreateUpload());
            move.Id = document.Id;
            move.FileExtension = System.IO.Path.GetExtension(document.Name);
            // A name or description that was generated automatically is not carried over. The move
            // then keeps whatever the upload created for this list holds.
            if(!document.HasAutoName)
            {
                move.Name = document.Name;
            }
            if (!document.HasAutoDescription)
            {
                move.Description = document.Description;
            }

            move.Save();
            Refresh();
        }

        public bool CanCopyDocumentHere(Interop.PelvaVio.Client.SDK.IContextDocument document)
        {
            return CanAttach && document is ContextDocument;
        }

        public void CopyDocumentHere(Interop.PelvaVio.Client.SDK.IContextDocument document)
        {
            Check.Assert<InvalidOperationException>(CanCopyDocumentHere(document));
            // The upload is not saved here; its record id, type and parent only identify the
            // target for the copy's association.
            var upload = CreateUpload();
            var associations = new[]
            {
                new CommonTypes.TransactionAssociation(
                    upload.RecordId, upload.RecordType, upload.ParentId)
                    {
                        Name = document.Name,
                        Description = document.Description,
                    }
            };
            DocInfo.FetchById(document.Id).CopyTo(associations);
            Refresh();
        }


        /// <summary>
        /// The constructor is protected, so instances come only from subclasses.
        /// </summary>
        protected AbstractDocumentList()
        { }
    }

    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class InboxDocumentList : AbstractDocumentList
    {
        /// <summary>
        /// _browser is null when the inbox couldn't be obtained, and every member below falls back
        /// to empty or refusing behaviour in that case.
        /// </summary>
        private readonly ItemDetailInfo _details;
        private readonly BrowserInfo _browser;

        public InboxDocumentList(ItemDetailInfo details)
        {
            try
            {
                // _details is assigned before GetInbox, so it stays set even when getting the
                // inbox throws.
                _details = details;
                _browser = details.GetInbox();
                // Any property change on the details drops the cached enumerator, so the next read
                // fetches the inbox list again.
                details.PropertyChanged += (_, __)=>ClearCached();
            }
            catch(Exception ex)
            {
                // Any failure is logged as a warning instead of being thrown, and the list then
                // acts as empty.
                LogManager.GetLogger().Warn(ex);
                _browser = null;
            }
        }

        /// <summary>
        /// Reloading the details is what refreshes the inbox; the cache was already cleared by
        /// Refresh.
        /// </summary>
        protected override void RefreshContext()
        {
            _details.Refresh();
        }

        protected override IDocInfoEnumerator GetDocuments()
        {
            return _browser != null ? _browser.GetDocuments() : DocInfoEnumerator.Empty;
        }

        protected override DocUpload CreateUpload()
        {
            // Uploads can't be created without an inbox. CanAttach is false in that case, so the
            // base class's assertions stop attach calls before this point.
            if (_browser == null)
                throw new BelnoRen.Client.InboxNotAvailableException();
            return _browser.CreateUpload();
        }

        public override int Count
        {
            get { return (int) Documents.Count; }
        }

        public override string AutoName
        {
            get { return _browser != null ? _browser.AutoName : string.Empty; }
        }

        public override string AutoDescription
        {
            get { return _browser != null ? _browser.AutoDescription : string.Empty; }
        }

        public override bool CanAttach
        {
            // Attaching needs both an inbox and the browser's permission to create files.
            get { return _browser != null && _browser.CanCreateFiles; }
        }
    }
}
