/*
 * Wraps one note reply from the vault service as an editable CSLA object keyed by ApplicationId.
 * Each property reads and writes the wrapped NoteInfoReply directly. It raises PropertyHasChanged
 * only when the value actually differs, which marks the object dirty and reruns its rules. Factory
 * methods create a note locally or fetch one by application or by record type and id, then mark it
 * clean. Saving sends the reply to the server and replaces it with the server's copy.
 */
using System;
using Csla.Validation;
using BelnoRen.Client;
using PelvaVio;
using PelvaVio.Client.Web.Interfaces;

using PelvaVio.Core.Utils;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using Csla;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable]
    public class NoteInfo : BusinessBase<NoteInfo>
    {
        #region Class Members

        /// <summary>
        /// Sets the upper bound on Content, enforced by the rule added in AddBusinessRules.
        /// </summary>
        public const int MAX_NOTE_LEN = 4096;

        #endregion

        #region Proxy

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        #endregion

        #region Class Member Fields

        /// <summary>
        /// This is the only backing store for every property; the data portal methods replace it
        /// wholesale.
        /// </summary>
        private NoteInfoReply _reply;

        #endregion

        #region Constructor

        private NoteInfo()
        {
        }

        internal NoteInfo(NoteInfoReply reply)
        {
            _reply = reply;
        }

        #endregion Constructor

        #region Properties

        public bool HasContent
        {
            get
            {
                // Checks the converted Content returned by the getter, not the raw reply text.
                return !string.IsNullOrEmpty(Content);
            }
        }

        public string ParentId
        {
            get { return this._reply.ParentId; }

            set
            {
                if (this._reply.ParentId != value)
                {
                    this._reply.ParentId = value;
                    PropertyHasChanged("ParentId");
                }
            }
        }

        public bool Urgent
        {
            get { return this._reply.Urgent; }

            set
            {
                if (this._reply.Urgent != value)
                {
                    this._reply.Urgent = value;
                    PropertyHasChanged("Urgent");
                }
            }
        }

        public string Content
        {
            // Content passes through StringUtils on both read and write. The setter compares the
            // converted text, so assigning text that converts to the stored value does not mark
            // the note dirty.
            get { return StringUtils.ClientText(_reply.Content); }
            set
            {
                string text = StringUtils.FixText(value);
                if (_reply.Content != text)
                {
                    _reply.Content = text;
                    PropertyHasChanged("Content");
                }
            }
        }

        public DateTime LastModified
        {
            get
            {
                // LastModifiedUtc is read as an instant with zero offset and handed to
                // DateTimeOffsetConversion to produce the returned value.
                return DateTimeOffsetConversion.LocalizeDateTimeOffset(new DateTimeOffset(this._reply.LastModifiedUtc, new TimeSpan(0)));
            }

            set
            {
                if (this._reply.LastModified != value)
                {
                    this._reply.LastModified = value;
                    PropertyHasChanged("LastModified");
                }
            }
        }

        public string LastModifiedBy
        {
            get { return this._reply.LastModifiedBy; }

            set
            {
                if (this._reply.LastModifiedBy != value)
                {
                    this._reply.LastModifiedBy = value;
                    PropertyHasChanged("LastModifiedBy");
                }
            }
        }

        public string ApplicationId
        {
            get { return this._reply.ApplicationId; }

            set
            {
                if (this._reply.ApplicationId != value)
                {
                    this._reply.ApplicationId = value;
                    PropertyHasChanged("ApplicationId");
                }
            }
        }

        public string Name
        {
            get { return this._reply.Name; }

            set
            {
                if (this._reply.Name != value)
                {
                    this._reply.Name = value;
                    PropertyHasChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return this._reply.Description; }

            set
            {
                if (this._reply.Description != value)
                {
                    this._reply.Description = value;
                    PropertyHasChanged("Description");
                }
            }
        }

        protected override object GetIdValue()
        {
            // The identity value handed to CSLA is the ApplicationId, not a separate key.
            return ApplicationId;
        }

        /// <summary>
        /// Hides the base read-only IsDirty with a settable one: true calls MarkDirty and false
        /// calls MarkClean, which lets callers reset change tracking from outside.
        /// </summary>
        public bool IsDirty
        {
            get { return base.IsDirty; }
            set
            {
                if (value)
                {
                    MarkDirty();
                }
                else
                {
                    MarkClean();
                }
            }
        }

        #endregion

        #region Factory Methods

        [RunLocal]
        public static NoteInfo New()
        {
            NoteInfo info = DataPortal.Create<NoteInfo>();
            // MarkClean after creation means an untouched new note reports no pending changes.
            info.MarkClean();
            return info;
        }

        /// <summary>
        /// The criteria classes are Serializable so they can travel through the data portal;
        /// DataPortal_Fetch tells the two apart by their type.
        /// </summary>
        [Serializable]
        private class RecordTypeRecordIdCriteria
        {
            private string _recordType;
            private string _recordId;
            private string _parentId;

            public RecordTypeRecordIdCriteria(string parentId, string recordType, string recordId)
            {
                _recordType = recordType;
                _recordId = recordId;
                _parentId = parentId;
            }

            public string ParentId
            {
                get
                {
                    return _parentId;
                }
            }

            public string RecordId
            {
                get
                {
                    return _recordId;
                }
            }

            public string RecordType
            {
                get
                {
                    return _recordType;
                }
            }
        }

        [Serializable]
        private class ApplicationCriteria
        {
            private string _id;
            private string _parentId;
            public ApplicationCriteria(string parentId, string id)
            {
                _id = id;
                _parentId = parentId;
            }

            public string ParentId
            {
                get
                {
                    return _parentId;
                }
            }

            public string Id
            {
                get
                {
                    return _id;
                }
            }
        }

        public static NoteInfo FetchByRecordTypeRecordId(string parentId, string recordType, string recordId)
        {
            NoteInfo info = DataPortal.Fetch<NoteInfo>(new RecordTypeRecordIdCriteria(parentId, recordType, recordId));
            // Marking the note clean after the fetch means a freshly loaded note reports no
            // pending changes. This includes the empty placeholder built when nothing matches.
            info.MarkClean();
            return info;
        }

        public static NoteInfo FetchByApplicationId(string parentId, string applicationId)
        {
            NoteInfo info = DataPortal.Fetch<NoteInfo>(new ApplicationCriteria(parentId, applicationId));
            info.MarkClean();
            return info;
        }

        #endregion

        #region Overrides

        protected override void AddBusinessRules()
        {
            // Content is limited by MAX_NOTE_LEN, and ApplicationId and ParentId each get a
            // RequiredValue rule.
            ValidationRules.AddRule(new MaxLengthValue(MAX_NOTE_LEN), "Content");
            ValidationRules.AddRule(new RequiredValue(), "ApplicationId");
            ValidationRules.AddRule(new RequiredValue(), "ParentId");
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {
            // Runs on the client because of RunLocal; a new note gets a freshly generated
            // ApplicationId from UniqueId.New, which also becomes its identity.
            _reply = new NoteInfoReply();
            _reply.ApplicationId = UniqueId.New();
        }

        protected override void DataPortal_Insert()
        {
            // New and existing notes take the same path, because the server call is a batch update
            // either way.
            DataPortal_Update();
        }

        protected override void DataPortal_Update()
        {
            UpdateNoteInfosRequest request = new UpdateNoteInfosRequest();
            // Sends a one-item batch, which is why the checks below expect exactly one result.
            request.Items = new NoteInfoReply[] { this._reply };
            UpdateNoteInfosReply response = Proxy.UpdateNoteInfos(request);

            // The checks run in order: a missing reply, missing items or a wrong count raise a
            // communication error before the item's Success flag and Error text are checked.
            ServerCommunicationErrorException.Assert(
                response != null);
            ServerCommunicationErrorException.Assert(
                response.Items != null);
            ServerCommunicationErrorException.Assert(
                response.Items.Length == 1);
            ServerErrorException.Assert(
                response.Items[0].Success, response.Items[0].Error);

            // Taking the server's Info brings any fields set on the server back into this object.
            this._reply = response.Items[0].Info;
        }

        protected override void DataPortal_Fetch(object obj)
        {
            // Any criteria object that is not an ApplicationCriteria is cast as a
            // RecordTypeRecordIdCriteria; the key fields of the other kind stay null.
            ApplicationCriteria criteria = (obj as ApplicationCriteria);

            NoteInfosRequest request = new NoteInfosRequest();
            request.Criteria = new NoteInfoRequestCriteria();

            string appId = null;
            string recordType = null;
            string recordId = null;
            string parentId = null;

            if (criteria != null)
            {
                request.Criteria.ApplicationId = criteria.Id;
                request.Criteria.ParentId = criteria.ParentId;
                appId = criteria.Id;
                parentId = criteria.ParentId;
            }
            else
            {
                RecordTypeRecordIdCriteria rcriteria = (obj as RecordTypeRecordIdCriteria);
                request.Criteria.RecordType = rcriteria.RecordType;
                request.Criteria.RecordId = rcriteria.RecordId;
                request.Criteria.ParentId = rcriteria.ParentId;
                recordId = rcriteria.RecordId;
                recordType = rcriteria.RecordType;
                parentId = rcriteria.ParentId;
            }

            NoteInfosReply response = Proxy.GetNoteInfos(request);

            // When nothing matches, the caller gets an empty reply seeded with the lookup keys
            // instead of null, so the note is bound to that application or record. When several
            // match, only the first is used.
            if (response.Items == null || response.Items.Length == 0)
            {
                _reply = new NoteInfoReply();
                _reply.ApplicationId = appId;
                _reply.RecordType = recordType;
                _reply.RecordId = recordId;
                _reply.ParentId = parentId;
            }
            else
            {
                _reply = response.Items[0];
            }
        }

        #endregion
    }

}
