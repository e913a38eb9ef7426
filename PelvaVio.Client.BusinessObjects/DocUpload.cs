#region Using Directives

using System;
using System.ComponentModel;
using System.IO;
using Csla;
using Csla.Data;
using Csla.Validation;
using Google.ProtocolBuffers;
using BelnoRen;
using BelnoRen.Client;
using BelnoRen.Exceptions;
using BelnoRen.Proto;
using PelvaVio;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Crypto;
using PelvaVio.Core.Log;
using PelvaVio.Core.Utils;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
#endregion

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// Business object for one document upload, which takes one of two forms: a file sent in chunks
    /// through DocAttachments, or an online document named by DocumentUri. The DocAttachments
    /// getter and the DocumentUri setter keep the two forms apart, and DataPortal_Insert picks the
    /// create request by whether documentUri is set.
    /// </summary>
    [Serializable]
    public class DocUpload : BusinessBase<DocUpload>, IUploadComputedDetails, IDocument, IDisposable
    {
        /// <summary>
        /// Each handler is removed before its reference is dropped, so the list and the bag stop
        /// calling back into this object. Each field is nulled, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (docAttachments != null)
            {
                docAttachments.ListChanged -= new ListChangedEventHandler(docAttachments_ListChanged);
                docAttachments.Dispose();
                docAttachments = null;
            }
            if (propertyBag != null)
            {
                propertyBag.PropertyChanged -= new PropertyChangedEventHandler(propertyBag_PropertyChanged);
                propertyBag = null;
            }
        }

        /// <summary>
        /// Hides the base method instead of overriding it. Both auto-naming flags are restored
        /// before the object is marked clean, so Name and Description count as automatic again
        /// until a setter clears them. A caller that holds only a BusinessBase reference gets the
        /// base method without this reset.
        /// </summary>
        public new void MarkClean()
        {
            _autoNaming = AutoNamingStyle.Name | AutoNamingStyle.Description;
            base.MarkClean();
        }

        public DocumentProperties DocumentProperties
        {
            get { return documentProperties; }
            set { documentProperties = value; }
        }

		/// <summary>
		/// The list is created on first access and its ListChanged is hooked, which keeps
		/// FileExtension and the change state up to date. Once DocumentUri is non-empty this getter
		/// throws, and the DocumentUri setter refuses a URI once the list exists.
		/// </summary>
		public DocAttachmentList DocAttachments
		{
			get
			{
			    if (!string.IsNullOrEmpty(documentUri))
			    {
			        throw new InvalidOperationException();
			    }
				if (docAttachments == null)
				{
					docAttachments = DocAttachmentList.New();
					docAttachments.ListChanged += new ListChangedEventHandler(docAttachments_ListChanged);
				}
				return docAttachments;
			}
		}

		/// <summary>
		/// The bag created in DataPortal_Create has its PropertyChanged hooked. The bags built by
		/// SetMetaData and FromReply do not, yet IsDirty still asks the bag directly.
		/// </summary>
		public PropertyBag Properties
		{ 
			get 
			{
                return propertyBag;
			}
		}

        public bool UseOnlyAutoName
        {
            get { return _useOnlyAutoName; }
            set { _useOnlyAutoName = value; }
        }

        /// <summary>
        /// Each call builds metadata from the bag, so Properties must be non-null here and in
        /// RecordId.
        /// </summary>
        public string RecordType
        {
            get { return Properties.AsMetaData().RecordType; }
        }

        public string RecordId
        {
            get { return Properties.AsMetaData().RecordId; }
        }

        /// <summary>
        /// Replaces any earlier bag. The auto-naming style is taken out of the metadata and kept in
        /// _autoNaming, and InsertAttachments writes the current value back into the outgoing
        /// metadata.
        /// </summary>
        public void SetMetaData(PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.MetaData metaData)
        {
            // Clone the object, so we don't affect data structures on the caller side
            metaData = metaData.Clone();

            _autoNaming = metaData.UsesAutoName;
            // Clear autoname flag in meta data
            metaData.UsesAutoName = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes.AutoNamingStyle.None;

            // Create a child object
            propertyBag = PelvaVio.Shared.BusinessObjects.PropertyBag.LoadChild(this, metaData);
        }

        /// <summary>
        /// Holds one bit per chunk. It is sized whenever Chunks changes through the interface, and
        /// FromReply fills it from the reply.
        /// </summary>
        public Bits PartsReceived
        {
            get { return partsReceived; }
        }

        public int PartsReceivedCount
        {
            get { return partsReceivedCount; }
        }

		/// <summary>
		/// A null stays null and other values are trimmed, so "  report " is stored as "report".
		/// The comparison runs before trimming: setting "report " while name is "report" still
		/// raises a change and clears the Name auto-naming flag.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
                    name = (value == null) ? value : value.Trim();
					PropertyHasChanged("Name");

                    // Consume rest of autoname
                    _autoNaming &= ~AutoNamingStyle.Name;
				}
			}
        }

        public bool KeepForever
        {
            get { return keepForever; }
            set
            {
                if (keepForever != value)
                {
                    keepForever = value;
                    PropertyHasChanged("KeepForever");
                }
            }
        }

        /// <summary>
        /// Unlike Name, the value is stored untrimmed. Any real change also clears the Description
        /// auto-naming flag.
        /// </summary>
        public string Description
        {
            get { return description; }
            set
            {
                if (description != value)
                {
                    description = value;
                    PropertyHasChanged("Description");

                    // Consume rest of autoname
                    _autoNaming &= ~AutoNamingStyle.Description;
                }
            }
        }

        /// <summary>
        /// Set only by MoveExisting. IsUpload reports its inverse.
        /// </summary>
        private bool _isMoveOperation;

        public bool IsUpload
        {
            get { return !_isMoveOperation; }
        }

        /// <summary>
        /// Nothing happens for a null or empty id, or for the id already held. Otherwise the object
        /// takes over the old document's id and stops counting as an upload. For example, with id
        /// null, MoveExisting("42") sets id to "42" and IsUpload to false.
        /// </summary>
        public void MoveExisting(string idOldDocument)
        {
            if (!string.IsNullOrEmpty(idOldDocument) && this.Id != idOldDocument)
            {
                _isMoveOperation = true;
                id = idOldDocument;
            }
        }

        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// A null or empty URI is always accepted. A real URI throws once the attachment list
        /// exists, the counterpart of the check in the DocAttachments getter.
        /// </summary>
        public string DocumentUri
        {
            get { return documentUri; }
            set
            {
                if (!string.IsNullOrEmpty(value) && docAttachments != null)
                {
                    throw new InvalidOperationException();
                }
                if (documentUri != value)
                {
                    documentUri = value;
                    PropertyHasChanged("DocumentUri");
                }
            }
        }

        /// <summary>
        /// Filters by the current user as owner and by id. The first reply item is returned through
        /// FromReply, and an empty reply raises ObjectNotFound.
        /// </summary>
        public static DocUpload FetchById(string id)
        {
            DocUploadsRequest getrequest =
                new DocUploadsRequest(new DocUploadRequestCriteria());
            getrequest.Criteria.OwnerId = UserInfo.Get().Id;
            getrequest.Criteria.Id = id;
            DocUploadsReply reply = Proxy.GetDocUploads(getrequest);
            foreach (DocUploadReply item in reply.Items)
            {
                DocUpload upl = FromReply(item);
                return upl;
            }
            throw new ObjectNotFound();
        }

        public static string UseAutomaticNaming
        {
            get { return Resources.UseAutomaticNaming; }
        }

        /// <summary>
        /// The localized placeholder text from Resources counts as empty, the same as null or "".
        /// </summary>
        public bool IsNameEmpty
        {
            get { return String.IsNullOrEmpty(Name) || Name == UseAutomaticNaming; }
        }

        /// <summary>
        /// This and the other explicit IUploadComputedDetails members can only be set through an
        /// interface reference. Each setter raises a change only when the value differs.
        /// </summary>
        int IUploadComputedDetails.Chunks
        {
            get { return chunks; }
            set
            {
                if (chunks != value)
                {
                    chunks = value;
                    PropertyHasChanged("Chunks");

                    // set partSetReceived - markerat at chunks er kendt!
                    partsReceived = new Bits(chunks);
                }
            }
        }

        int IUploadComputedDetails.ChunkSize
        {
            get { return chunkSize; }
            set
            {
                if (chunkSize != value)
                {
                    chunkSize = value;
                    PropertyHasChanged("ChunkSize");
                }
            }
        }

        bool IUploadComputedDetails.Compressed
        {
            get { return compressed; }
            set
            {
                if (compressed != value)
                {
                    compressed = value;
                    PropertyHasChanged("Compressed");
                }
            }
        }

        string IUploadComputedDetails.ComputerId
        {
            get { return computerID; }
            set
            {
                if (computerID != value)
                {
                    computerID = value;
                    PropertyHasChanged("ComputerId");
                }
            }
        }

        long IUploadComputedDetails.Length
        {
            get { return length; }
            set
            {
                if (length != value)
                {
                    length = value;
                    PropertyHasChanged("Length");
                }
            }
        }

        long IUploadComputedDetails.OriginalLength
        {
            get { return originalLength; }
            set
            {
                if (originalLength != value)
                {
                    originalLength = value;
                    PropertyHasChanged("OriginalLength");
                }
            }
        }

        string IUploadComputedDetails.MimeType
        {
            get { return mimeType; }
            set
            {
                if (mimeType != value)
                {
                    mimeType = value;
                    PropertyHasChanged("MimeType");
                }
            }
        }

        /// <summary>
        /// Read-only to ordinary callers. The value is set only through IUploadComputedDetails or
        /// by FromReply.
        /// </summary>
        public string MD5CheckSum
        {
            get { return md5CheckSum; }
        }

        string IUploadComputedDetails.MD5CheckSum
        {
            get { return md5CheckSum; }
            set
            {
                if (md5CheckSum != value)
        		{
        		    md5CheckSum = value;
        		    PropertyHasChanged("MD5CheckSum");
    		    }
            }
        }

        public string FileExtension
        {
            get { return fileExtension; }
            set
            {
                if (fileExtension != value)
                {
                    fileExtension = value;
                    PropertyHasChanged("FileExtension");
                }
            }
        }

        /// <summary>
        /// Joins the name and the extension with a single dot, trimming any leading dots from the
        /// extension first. Name "report" with ".pdf" gives "report.pdf". A null extension gives
        /// the bare name, and an empty one gives "report.".
        /// </summary>
        private string OriginalPath
        {
            get 
            {
                string ext = fileExtension;
                if (ext != null)
                {
                    return string.Format("{0}.{1}", name, ext.TrimStart('.'));
                }
                return name;
            }
        }

        public string ParentId
        {
            get { return parentId; }
            set
            {
                if (parentId != value)
                {
                    parentId = value;
                    PropertyHasChanged("ParentId");
                }
            }
        }

        /// <summary>
        /// CSLA uses this value as the object's identity. Before the server assigns an id, every
        /// instance returns the same "undefined".
        /// </summary>
        protected override object GetIdValue()
        {
            return id == null ? "undefined" : id;
        }

        #region Factory Methods

        /// <summary>
        /// Both static methods run a command object through the CSLA data portal. Upload sends one
        /// chunk and Download fills one.
        /// </summary>
        public static void Upload(DocChunk chunk)
        {
            Csla.DataPortal.Execute<UploadCommand>(new UploadCommand(chunk));
        }

        public static void Download(DocChunk chunk)
        {
            DataPortal.Execute<DownloadCommand>(new DownloadCommand(chunk));
        }

        private class UploadCommand : CommandBase
        {
            private DocChunk chunk;
            public UploadCommand(DocChunk chunk) { this.chunk = chunk; }
            /// <summary>
            /// The MD5 of the chunk's data is computed and put on the request before sending. A
            /// reply without success becomes a ServerErrorException.
            /// </summary>
            protected override void DataPortal_Execute()
            {
                PelvaVio.Client.Web.Interfaces.DocUploadChunkRequest request =
                    chunk.UploadRequest;
                request.MD5CheckSum = chunk.FileChunk.ComputeMD5Hash();
                PelvaVio.Client.Web.Interfaces.DocUploadChunkReply reply =
                    Proxy.DocUploadChunk(request);
                ServerErrorException.Assert(reply.Success, reply.Error);
            }
        }

        private class DownloadCommand : CommandBase
        {
            private DocChunk chunk;
            public DownloadCommand(DocChunk chunk) { this.chunk = chunk; }
            /// <summary>
            /// The chunk's file data is replaced only after the reply reports success and its MD5
            /// matches a hash computed over the received bytes.
            /// </summary>
            protected override void DataPortal_Execute()
            {
                PelvaVio.Client.Web.Interfaces.DocDownloadChunkReply reply =
                    Proxy.DocDownloadChunk(chunk.DownloadRequest);
                ServerErrorException.Assert(reply.Success, reply.Error);
                ErrorDownloadingFileException.Assert(
                    reply.MD5CheckSum.Equals(Hash.ComputeMD5(reply.Data)));
                chunk.FileChunk.File.Data = reply.Data;
            }
        }

        public static DocUpload New()
        {
            return DataPortal.Create<DocUpload>();
        }

        #endregion

        #region Reply Methods

        /// <summary>
        /// Fields are written directly, not through the setters, so no change events fire and
        /// auto-naming is untouched. A PartsReceivedCount of zero gives an empty bit set of Chunks
        /// bits, and any other count builds the set from the reply's bits. MarkOld makes a later
        /// save an update, not an insert, and MarkClean also restores both auto-naming flags.
        /// </summary>
        internal static DocUpload FromReply(PelvaVio.Client.Web.Interfaces.DocUploadReply item)
        {
            DocUpload upl = DataPortal.Create<DocUpload>();
            upl.chunks = item.Chunks;
            upl.chunkSize = item.ChunkSize;
            upl.compressed = item.Compressed;
            upl.computerID = item.ComputerID;
            upl.description = item.Description;
            upl.id = item.Id;
            upl.length = item.Length;
            upl.md5CheckSum = item.MD5CheckSum;
            upl.propertyBag = PropertyBag.LoadChild(upl, item.MetaData);
            upl.mimeType = item.MimeType;
            upl.name = item.Name;
            upl.originalLength = item.OriginalLength;
            upl.parentId = item.ParentId;
            upl.partsReceivedCount = item.PartsReceivedCount;
            if (upl.partsReceivedCount == 0)
            {
                upl.partsReceived = new Bits(upl.chunks);
            }
            else
            {
                upl.partsReceived = new Bits(upl.chunks, item.PartsReceived);
            }
            upl.keepForever = item.KeepForever;
            upl.MarkOld();
            upl.MarkClean();
            return upl;
        }

        #endregion

        #region Status Methods

        /// <summary>
        /// Online documents are judged only by their own rules. For file uploads, reading
        /// DocAttachments here creates an empty list if none exists yet.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                if (!string.IsNullOrEmpty(documentUri))
                {
                    return base.IsValid;
                }
                return base.IsValid && DocAttachments.IsValid;
            }
        }

        /// <summary>
        /// The attachment list counts only if it was ever created. propertyBag must not be null
        /// here.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty || (docAttachments != null && docAttachments.IsDirty) || propertyBag.IsDirty;
            }
        }

        #endregion

        /// <summary>
        /// The name is made file-system compatible first and then cut to 255 characters, the limit
        /// that AddBusinessRules checks. A 300-character result keeps its first 255 characters.
        /// </summary>
        public static string FixName(string name)
        {
            name = FileSystemCompatibleName.FixName(name);
            if (name.Length > 255)
            {
                name = name.Substring(0, 255);
            }
            return name;
        }

        /// <summary>
        /// Cuts to the 512-character limit of the Description rule, with no other change.
        /// </summary>
        public static string FixDescription(string name)
        {
            if (name.Length > 512)
            {
                name = name.Substring(0, 512);
            }
            return name;
        }

        /// <summary>
        /// Name must be present, file-system compatible and at most 255 characters. ParentId must
        /// be present. Description is only limited in length.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(new RequiredValue(), "Name");
            ValidationRules.AddRule(new FileSystemCompatibleName(), "Name");
            ValidationRules.AddRule(new MaxLengthValue(255), "Name");
            ValidationRules.AddRule(new MaxLengthValue(512), "Description");
            ValidationRules.AddRule(new RequiredValue(), "ParentId");
        }

        /// <summary>
        /// RunLocal keeps creation on the client. Checking the rules at once makes a new object
        /// report its missing Name and ParentId before any property is set.
        /// </summary>
        [RunLocal]
		protected override void DataPortal_Create()
		{
			propertyBag = PropertyBag.New();
		    propertyBag.PropertyChanged += new PropertyChangedEventHandler(propertyBag_PropertyChanged);
		    ValidationRules.CheckRules();
		}

        /// <summary>
        /// After flagging the change, FileExtension is taken from the first attachment whose
        /// original path has an extension. "C:\docs\scan.pdf" yields ".pdf", dot included, and
        /// OriginalPath trims the dot later. If no attachment has an extension, FileExtension keeps
        /// its value.
        /// </summary>
        private void docAttachments_ListChanged(object sender, ListChangedEventArgs e)
        {
            PropertyHasChanged("DocAttachments");
            foreach (var f in docAttachments)
            {
                var ext = System.IO.Path.GetExtension(f.File.OriginalPath);
                if (!string.IsNullOrEmpty(ext))
                {
                    this.FileExtension = ext;
                    break;
                }
            }
        }

		private void propertyBag_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			PropertyHasChanged("Properties");
		}

        /// <summary>
        /// Sends a one-item batch that carries the URI and no size, chunk or checksum fields.
        /// Unlike InsertAttachments, the metadata is sent without the auto-naming style. A failed
        /// item raises CreateUploadFailedException, and on success the server's id is stored.
        /// </summary>
        private void InsertOnlineDocument()
        {
            CreateOnlineDocUploadRequest r =
                new CreateOnlineDocUploadRequest();

            r.ComputerID = computerID;
            r.Description = description;
            r.Name = name;
            r.LocalPath = OriginalPath;
            r.ParentId = parentId;
            r.MetaData = this.Properties.AsMetaData();
            r.Uri = DocumentUri;

            CreateOnlineDocUploadsRequest request =
                new CreateOnlineDocUploadsRequest();
            request.Items = new CreateOnlineDocUploadRequest[] { r };

            CreateOnlineDocUploadsReply reply =
                (CreateOnlineDocUploadsReply)Proxy.CreateOnlineDocUploads(request);

            ParameterChecker.NotNull(reply.Items);
            Assert.Equals(reply.Items.Length, 1);
            if (!reply.Items[0].Success)
            {
                throw new CreateUploadFailedException(reply.Items[0].Error);
            }
            id = reply.Items[0].Info.Id;
        }

        /// <summary>
        /// Sends a one-item batch with the size, chunk layout, checksum and metadata set earlier
        /// through IUploadComputedDetails. DocAttachments must have been created and hold exactly
        /// one attachment, or an exception is thrown before the request is built.
        /// </summary>
        private void InsertAttachments()
        {
            CreateDocUploadsRequest request =
                new CreateDocUploadsRequest();
            CreateDocUploadRequest r =
                new CreateDocUploadRequest();

            r.Compressed = compressed;
            r.ComputerID = computerID;
            r.Description = description;
            r.Length = length;
            if (docAttachments.Count != 1)
            {
                throw new Exception("Only one document attachment supported");
            }
            r.LocalPath = OriginalPath;
            r.MetaData = this.Properties.AsMetaData();
            // The metadata from the bag is stamped with the auto-naming flags still left after any
            // Name or Description edits.
            r.MetaData.UsesAutoName = _autoNaming;
            r.Name = name;
            r.OriginalLength = originalLength;
            r.ParentId = parentId;
            r.Chunks = chunks;
            r.ChunkSize = chunkSize;
            r.MimeType = mimeType;
            r.MD5CheckSum = md5CheckSum;
            r.KeepForever = keepForever;
            // DocumentProperties are sent as their protocol buffer bytes, or as null when none are
            // set.
            r.DocumentProperties = (documentProperties == null) ? null : documentProperties.ToByteArray();

            request.Items = new CreateDocUploadRequest[] { r };

            CreateDocUploadsReply reply =
                (CreateDocUploadsReply)PelvaVio.ServiceManager.Instance.Get<IVaultApplicationClient>().CreateDocUploads(request);

            ParameterChecker.NotNull(reply.Items);
            Assert.Equals(reply.Items.Length, 1);
            if (!reply.Items[0].Success)
            {
                throw new CreateUploadFailedException(reply.Items[0].Error);
            }
            id = reply.Items[0].Info.Id;
        }

        /// <summary>
        /// Only insert is handled here. The presence of a DocumentUri decides which create request
        /// goes to the server.
        /// </summary>
        protected override void DataPortal_Insert()
        {
            if (string.IsNullOrEmpty(documentUri))
            {
                InsertAttachments();
            }
            else
            {
                InsertOnlineDocument();
            }
        }

        /// <summary>
        /// The client is looked up from the service manager on every access, not cached.
        /// </summary>
        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        private string md5CheckSum;
        private int chunks;
        private int chunkSize;
        private bool compressed;
        private string computerID;
        private string description;
        private long length;
        private string name;
        private long originalLength;
        private string parentId;
        private string id;
        private PropertyBag propertyBag;
		/// <summary>
		/// A serialized copy, such as one made by Clone, arrives with no attachment list, and the
		/// DocAttachments getter then creates a new empty one.
		/// </summary>
		[NonSerialized] 
		private DocAttachmentList docAttachments;
        private string mimeType;
        
        private string fileExtension;
	    private Bits partsReceived;
	    private int partsReceivedCount;
        private bool keepForever;
        /// <summary>
        /// Both flags start set, so a new document treats its name and description as automatic
        /// until a setter or SetMetaData changes that.
        /// </summary>
        private AutoNamingStyle _autoNaming = AutoNamingStyle.Name | AutoNamingStyle.Description;
        private string documentUri;
        private bool _useOnlyAutoName;
        private DocumentProperties documentProperties;

        /// <summary>
        /// Returns the CSLA clone typed as IDocument.
        /// </summary>
        IDocument IDocument.Clone()
        {
            return (IDocument) base.Clone();
        }
    }

    /// <summary>
    /// Wraps any criteria object so the data portal routes it to business type T.
    /// </summary>
    [Serializable]
    public class CriteriaWrapper<T> : CriteriaBase
    {
        private object criteria;

        public CriteriaWrapper(object criteria)
            : base(typeof(T))
        {
            this.criteria = criteria;
        }

        public object Criteria
        {
            get { return criteria; }
        }

        public static CriteriaWrapper<T> Make(object criteria)
        {
            return new CriteriaWrapper<T>(criteria);
        }
    }

    public class OptionsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Topic under which the event broker delivers this event to its subscribers.
        /// </summary>
        public const string EventTopic = "event://PelvaVio/OptionsChangedEventArgs";

        public delegate void EventDelegate(object sender, OptionsChangedEventArgs args);

        /// <summary>
        /// The private constructor leaves Publish as the only way to create an instance.
        /// </summary>
        private OptionsChangedEventArgs()
        {
        }

        internal static void Publish(object sender)
        {
            // Subscribers receive the event through the event broker on EventTopic, not through a
            // .NET event, in the background: a save made while the toolbar's thread waits on the
            // connection must not wait for that thread.
            ServiceManager.Instance.Get<PelvaVio.Core.EventBroker.IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new OptionsChangedEventArgs(), true);
        }
    }
}
