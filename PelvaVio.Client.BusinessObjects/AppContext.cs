/*
 * Wraps a request/reply pair exchanged with the vault application service in a CSLA business
 * object. Name, Type, LookupId and ParentId are edited on the create request. Id, ParentName and
 * the folder associations are read from the reply. New builds an empty request locally. The insert
 * sends that request as a one-item batch and keeps the reply. A fetch by type and lookup id
 * rebuilds both request and reply from the first matching item. Folder lookups and role info are
 * built from the reply on first use and then cached on the instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csla;
using Csla.Validation;
using NTECHIM = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using BelnoRen;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using Client = PelvaVio.Client.Web.Interfaces;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable]
    public class AppContext : BusinessBase<AppContext>
    {
        /// <summary>
        /// Holds the editable fields; it is set by DataPortal_Create or rebuilt by
        /// DataPortal_Fetch, and the property getters read it without a null check.
        /// </summary>
        CreateAppContextRequest request;

        /// <summary>
        /// Null until an insert or fetch has run; Id and ParentName return null and Associations
        /// returns an empty collection while it is null.
        /// </summary>
        CreateAppContextReply reply;
        /// <summary>
        /// Maps association type to folder id, ignoring case; built on the first LookupFolder call,
        /// and nothing in this class resets it afterwards.
        /// </summary>
        Dictionary<string, string> _folderLookup;

        RoleInfo _roleInfo;

        private static IVaultApplicationClient Proxy
        {
            get { return ServiceManager.Instance.Get<IVaultApplicationClient>(); }
        }

        public AppContextInfo AppContextInfo
        {
            get
            {
                // Builds a new snapshot on each call from the current request and reply; the
                // constructor reads reply.Info, so a reply must already exist.
                return new AppContextInfo(request, reply);
            }
        }

        public string Name
        {
            get { return request.Name; }
            set
            {
                // PropertyHasChanged runs only on a real change; in CSLA it marks the object dirty
                // and rechecks the rules for the property.
                if (value != request.Name)
                {
                    request.Name = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Type
        {
            get { return request.Type; }
            set
            {
                if (value != request.Type)
                {
                    request.Type = value;
                    PropertyHasChanged();
                }
            }
        }

        public string Id
        {
            get
            {
                if (reply != null)
                {
                    return reply.Info.Id;
                }
                return null;
            }
        }

        public string LookupId
        {
            get { return request.LookupId; }
            set
            {
                if (value != request.LookupId)
                {
                    request.LookupId = value;
                    PropertyHasChanged();
                }
            }
        }

        public string ParentId
        {
            get { return request.ParentId; }
            set
            {
                if (value != request.ParentId)
                {
                    request.ParentId = value;
                    PropertyHasChanged();
                }
            }
        }

        public string InboxFolderId
        {
            get
            {
                string id;
                // Returns null when there is no reply yet or no association of the inbox type.
                if( LookupFolder("PelvaVio-Inbox", out id) )
                {
                    return id;
                }
                return null;

            }
        }

        public string ParentName
        {
            get
            {
                if (reply != null)
                {
                    return reply.Info.ParentName;
                }
                return null;
            }
        }

        public ReadOnlyCollection<NTECHIM.FolderAssociation> Associations
        {
            get
            {
                if (reply != null)
                {
                    return Array.AsReadOnly(reply.Info.Associations);
                }
                return Array.AsReadOnly(new NTECHIM.FolderAssociation[0]);
            }
        }

        public RoleInfo Roles
        {
            get
            {
                if (_roleInfo == null)
                {
                    // Loaded with the current Id on first access and kept for the life of the
                    // instance.
                    _roleInfo = RoleInfo.Get(Id);
                }
                return _roleInfo;
            }
        }

        public bool LookupFolder( string objectType, out string folderId )
        {
            if( string.IsNullOrEmpty( objectType ) )
            {
                folderId = null;
                return false;
            }

            // Dictionary.Add throws if two associations share a type, including types that differ
            // only in case.
            if( _folderLookup == null )
            {
                _folderLookup = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (NTECHIM.FolderAssociation assoc in Associations)
                {
                    _folderLookup.Add(assoc.Type, assoc.Id);
                }
            }

            // Example: an association stored as "pelvavio-inbox" is found by "PelvaVio-Inbox"
            // because the comparer ignores case.
            return _folderLookup.TryGetValue(objectType, out folderId);
        }

        protected override void AddBusinessRules()
        {
            // Name is required, at most 255 characters, and must pass FileSystemCompatibleName.
            ValidationRules.AddRule(new RequiredValue(), "Name");
            ValidationRules.AddRule(new MaxLengthValue(255), "Name");

            ValidationRules.AddRule(new FileSystemCompatibleName(), "Name");
        }

        protected override void AddAuthorizationRules()
        {
        }

        protected override Object GetIdValue()
        {
            // CSLA uses this value as the object's identity; every unsaved instance shares
            // "NoValue".
            if (Id == null)
            {
                return "NoValue";
            }

            return Id;
        }

        private AppContext()
        {
        }

        [RunLocal]
        public static AppContext New()
        {
            return DataPortal.Create<AppContext>();
        }

        public static AppContext FetchByLookupId(string type, string id)
        {
            // The criteria travel wrapped; DataPortal_Fetch unwraps them with a cast to
            // AppContextRequestCriteria.
            var criteria = new AppContextRequestCriteria { Type = type, LookupId = id };
            return DataPortal.Fetch<AppContext>(new CriteriaWrapper<AppContext>(criteria));
        }

        [RunLocal]
        protected override void DataPortal_Create()
        {
            request = new CreateAppContextRequest();
        }

        protected override void DataPortal_Insert()
        {
            // The local name shadows the field; this.request is the single item sent in the batch.
            var request = new CreateAppContextsRequest()
                              {
                Items = new[] { this.request }
            };

            var replies = Proxy.CreateAppContexts(request);

            // Only the first reply is read, matching the single item sent.
            reply = replies.Items[0];
            if (!reply.Success)
            {
                // On failure, placeholder info is filled in before throwing: the requested lookup
                // and parent ids, an empty Id and no associations. Getters on this instance then
                // still work.
                reply.Info = new CreateAppContextReplyInfo();
                reply.Info.Associations = new NTECHIM.FolderAssociation[0];
                reply.Info.Id = string.Empty;
                reply.Info.LookupId = this.request.LookupId;
                reply.Info.ParentId = this.request.ParentId;
                reply.Info.ParentName = string.Empty;

                // The service error text is compared with the message of a new ObjectAlreadyExists
                // so that the typed exception is thrown; any other error becomes a plain Exception
                // carrying the service text.
                if (reply.Error == new ObjectAlreadyExists().Message)
                {
                    throw new ObjectAlreadyExists();
                }
                throw new Exception(reply.Error);
            }
        }

        protected override void DataPortal_Fetch( object criteria )
        {
            var wrapper = criteria as CriteriaWrapper<AppContext>;
            var request = new AppContextsRequest(wrapper.Criteria as AppContextRequestCriteria);

            var replies = Proxy.GetAppContexts(request);

            // No match raises ObjectNotFound; when several items match, only the first is used.
            if( replies.Items.Length == 0)
            {
                throw new ObjectNotFound();
            }

            reply = new CreateAppContextReply();
            reply.Info = new CreateAppContextReplyInfo();
            reply.Info.Id = replies.Items[0].Id;
            reply.Info.LookupId = replies.Items[0].LookupId;
            reply.Info.ParentId = replies.Items[0].ParentId;
            reply.Info.ParentName = replies.Items[0].ParentName;

            reply.Info.Associations = replies.Items[0].Associations;

            // The request is rebuilt so the editable properties show the fetched values; LookupId
            // comes from the search criteria (the local request), not from the reply item.
            this.request = new CreateAppContextRequest();
            this.request.Name = replies.Items[0].Name;
            this.request.Type = replies.Items[0].Type;
            this.request.ParentId = replies.Items[0].ParentId;
            this.request.LookupId = request.Criteria.LookupId;
        }
    }
}
