/*
 * Moves an existing document to another folder, and can rename it and replace its description and
 * properties. FromDocUpload copies a document record into a new MoveDocument. Saving reaches
 * DataPortal_Insert or DataPortal_Update, and both call Move, which sends a single-item move
 * request through Proxy. The property bag is shared state: it is created in DataPortal_Create,
 * replaced in the factory, watched through its PropertyChanged event, and sent as metadata by
 * Move.
 */
using System;
using System.ComponentModel;
using Csla;
using BelnoRen.Client;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.BusinessObjects;

namespace PelvaVio.Client.BusinessObjects
{
    /// <summary>
    /// An existing document to be moved to another folder, optionally renamed and with new
    /// properties. Saving it sends the move to the service.
    /// </summary>
    [Serializable]
    public class MoveDocument : BusinessBase<MoveDocument>, IDocument
    {
        #region Proxy

        /// <summary>
        /// Looked up from ServiceManager on every access, so the object holds no reference to the
        /// service client.
        /// </summary>
        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        private string _id;
        private string _name;
        private string _description;
        private string _parentId;
        private string _fileExtension;
        private long _originalLength;
        private PropertyBag _propertyBag;
        /// <summary>
        /// Not serialized, so a deserialized copy or a Clone starts with a null field, and the
        /// DocAttachments getter creates a fresh empty list for it.
        /// </summary>
        [NonSerialized]
        private DocAttachmentList _docAttachments;

        private MoveDocument()
        {
        }

        #region Factory Methods

        /// <summary>
        /// The move of the document the given record points at (see IDocument.MoveExisting), to
        /// the record's folder, with its name, description and properties.
        /// </summary>
        public static MoveDocument FromDocUpload(IDocument document)
        {
            // DataPortal_Create runs locally (RunLocal) and gives the new object an empty property
            // bag before the fields below are copied in.
            MoveDocument move = DataPortal.Create<MoveDocument>();
            move._id = document.Id;
            move._name = document.Name;
            move._description = document.Description;
            move._parentId = document.ParentId;
            move._fileExtension = document.FileExtension;
            // The fields are written directly and not through the setters, so nothing is marked
            // changed here and Name is not trimmed. The document's properties become a child bag
            // of this move, and SetProperties subscribes to that bag.
            move.SetProperties(PropertyBag.LoadChild(move, document.Properties.AsMetaData()));
            // The fields bypassed the setters, so the rules only run here; IsValid then already
            // reports, for example, an empty Name or a missing ParentId.
            move.ValidationRules.CheckRules();
            return move;
        }

        #endregion

        #region Properties

        public string Id
        {
            get { return _id; }
            set
            {
                // Assigning the value the property already holds neither marks the object dirty
                // nor reruns the rules.
                if (_id != value)
                {
                    _id = value;
                    PropertyHasChanged("Id");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    // The comparison above uses the untrimmed value. For example, with _name
                    // "Report" and value "Report ", the values differ, "Report" is stored again,
                    // and a change is still raised.
                    _name = (value == null) ? value : value.Trim();
                    PropertyHasChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    PropertyHasChanged("Description");
                }
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                if (_parentId != value)
                {
                    _parentId = value;
                    PropertyHasChanged("ParentId");
                }
            }
        }

        public string FileExtension
        {
            get { return _fileExtension; }
            // These setters raise no change, so they neither mark the object dirty nor run rules,
            // and Move sends neither value.
            set { _fileExtension = value; }
        }

        /// <summary>
        /// The size of the document moved.
        /// </summary>
        public long OriginalLength
        {
            get { return _originalLength; }
            set { _originalLength = value; }
        }

        public PropertyBag Properties
        {
            get { return _propertyBag; }
        }

        /// <summary>
        /// A move carries no file, so the list stays empty.
        /// </summary>
        public DocAttachmentList DocAttachments
        {
            get
            {
                if (_docAttachments == null)
                {
                    _docAttachments = DocAttachmentList.New();
                }
                return _docAttachments;
            }
        }

        public bool IsUpload
        {
            get { return false; }
        }

        /// <summary>
        /// A null or empty id is ignored and the current id is kept; a valid id is written without
        /// marking the object dirty.
        /// </summary>
        public void MoveExisting(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                _id = id;
            }
        }

        /// <summary>
        /// This is the identity BusinessBase uses for the object, and it is the id of the document
        /// being moved.
        /// </summary>
        protected override object GetIdValue()
        {
            return _id;
        }

        public override bool IsDirty
        {
            // A change inside the bag alone is enough to make the object dirty and so savable; the
            // bag is set from DataPortal_Create onward.
            get { return base.IsDirty || _propertyBag.IsDirty; }
        }

        #endregion

        /// <summary>
        /// CSLA's Clone is a serialized deep copy, so the clone has its own property bag.
        /// </summary>
        IDocument IDocument.Clone()
        {
            return Clone();
        }

        /// <summary>
        /// Unsubscribing releases the bag's reference back to this object; afterwards IsDirty and
        /// Move cannot be used, because the bag is gone.
        /// </summary>
        public void Dispose()
        {
            if (_propertyBag != null)
            {
                _propertyBag.PropertyChanged -= new PropertyChangedEventHandler(propertyBag_PropertyChanged);
                _propertyBag = null;
            }
            if (_docAttachments != null)
            {
                _docAttachments.Dispose();
                _docAttachments = null;
            }
        }

        private void SetProperties(PropertyBag bag)
        {
            _propertyBag = bag;
            // Every change inside the bag is reported as a change of "Properties" on this object.
            _propertyBag.PropertyChanged += new PropertyChangedEventHandler(propertyBag_PropertyChanged);
        }

        private void propertyBag_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyHasChanged("Properties");
        }

        #region Validation Rules

        /// <summary>
        /// Name must be present, fit a file-system name and be at most 255 characters; Description
        /// may have up to 512; ParentId is required.
        /// </summary>
        protected override void AddBusinessRules()
        {
            ValidationRules.AddRule(new RequiredValue(), "Name");
            ValidationRules.AddRule(new FileSystemCompatibleName(), "Name");
            ValidationRules.AddRule(new MaxLengthValue(255), "Name");
            ValidationRules.AddRule(new MaxLengthValue(512), "Description");
            ValidationRules.AddRule(new RequiredValue(), "ParentId");
        }

        #endregion

        #region Data Access

        [RunLocal]
        protected override void DataPortal_Create()
        {
            SetProperties(PropertyBag.New());
        }

        /// <summary>
        /// A move is new until sent, so Save comes here; a later save of the same object moves it
        /// again.
        /// </summary>
        protected override void DataPortal_Insert()
        {
            Move();
        }

        protected override void DataPortal_Update()
        {
            Move();
        }

        /// <summary>
        /// Only the id, the name, the description, the target folder and the bag's metadata are
        /// sent.
        /// </summary>
        private void Move()
        {
            MoveDocumentRequest item = new MoveDocumentRequest();
            item.Id = _id;
            item.Name = _name;
            item.Description = _description;
            item.ParentId = _parentId;
            item.MetaData = _propertyBag.AsMetaData();
            MoveDocumentsReply reply = Proxy.MoveDocuments(new MoveDocumentsRequest(new MoveDocumentRequest[] { item }, false));
            // The request carried one item, so the first reply item is this document's outcome; it
            // is passed with the server's error text to ServerErrorException.Assert.
            MoveDocumentReply result = reply.Items[0];
            ServerErrorException.Assert(result.Success, result.Error);
        }

        #endregion
    }
}
