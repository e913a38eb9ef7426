/*
 * Read-only snapshot of an app context, held in a single AppContextReply. The reply is either
 * taken as given or assembled from an AppContext's create request (name, type, parent id) and its
 * reply (id, lookup id, parent name, associations). Association lookups build a type-to-id
 * dictionary on first use. FixName makes a name file-system compatible and caps its length.
 */
using System;
using System.Collections.Generic;
using PelvaVio.Client.Web.Interfaces;
using PelvaVio.Shared.BusinessObjects;
using NTECHIM = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.BusinessObjects
{
    [Serializable]
    public class AppContextInfo
    {
        private AppContextReply _reply;

        private Dictionary<string, string> _associations;

        private void BuildAssociations()
        {
            if (_associations != null)
            {
                return;
            }

            // This dictionary compares keys case-sensitively, unlike AppContext's folder lookup;
            // two associations with the same type make Add throw.
            _associations = new Dictionary<string, string>();
            foreach (NTECHIM.FolderAssociation assoc in _reply.Associations)
            {
                _associations.Add(assoc.Type, assoc.Id);
            }
        }

        /// <summary>
        /// Copies fields one by one; ParentId comes from the request, not from reply.Info.ParentId.
        /// </summary>
        internal AppContextInfo(CreateAppContextRequest request, CreateAppContextReply reply)
        {
            _reply = new AppContextReply();
            _reply.Associations = reply.Info.Associations;
            _reply.Id = reply.Info.Id;
            _reply.LookupId = reply.Info.LookupId;
            _reply.Name = request.Name;
            _reply.ParentId = request.ParentId;
            _reply.Type = request.Type;
            _reply.ParentName = reply.Info.ParentName;
        }

        internal AppContextInfo(AppContextReply reply)
        {
            _reply = reply;
        }

        public bool TryGetAssociation(string type, out string id)
        {
            BuildAssociations();
            return _associations.TryGetValue(type, out id);
        }

        public bool AutomaticKeepForever
        {
            get
            {
                return false; // this is the default behavior now.
            }
        }

        public string LookupId
        {
            get { return _reply.LookupId; }
        }

        public string Id
        {
            get { return _reply.Id; }
        }

        public string Name
        {
            get { return _reply.Name; }
        }

        public string ParentId
        {
            get { return _reply.ParentId; }
        }

        public string ParentName
        {
            get { return _reply.ParentName; }
        }

        public string Type
        {
            get { return _reply.Type; }
        }

        public static string FixName(string name)
        {
            // The compatibility fix runs before the cap, so the result is never longer than 128
            // characters.
            name = PelvaVio.Shared.BusinessObjects.FileSystemCompatibleName.FixName(name);

            // Some of the names can be unwieldy, which is confusing and problematic.
            // Ex: "Tax.PersonalEntity.PartnerTaxReturn.C8950915F6F04f6bBD35E94AAA9CF91E"
            if (name.Length > 128)
            {
                // Example: a 200-character name keeps only its first 128 characters.
                name = name.Substring(0, 128);
            }

            return name;
        }
    }
}
