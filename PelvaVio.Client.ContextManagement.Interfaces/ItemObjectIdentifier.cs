using System;
using System.Diagnostics;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Shared.BusinessObjects;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    [DebuggerDisplay("{ObjectType}({ObjectId})")]
    public class ItemObjectIdentifier : IPropertyBagItem
    {
        ItemObjectType _type;
        ItemObjectId _id;

        /// <summary>
        /// The fixed id "0" makes these identifiers Existing rather than New.
        /// </summary>
        public static ItemObjectIdentifier CompanyIdentifier(IApplicationContextDetails ctx)
        {
            return new ItemObjectIdentifier(ctx, KnownObjectNames.Company.Value, "0");
        }

        public static ItemObjectIdentifier HomeIdentifier(IApplicationContextDetails ctx)
        {
            return new ItemObjectIdentifier(ctx, KnownObjectNames.Home.Value, "0");
        }

        public static ItemObjectIdentifier CompanySnapshotIdentifier(IApplicationContextDetails ctx)
        {
            return new ItemObjectIdentifier(ctx, KnownObjectNames.CompanySnapshot.Value, "0");
        }

        public static ItemObjectIdentifier ReportCenterIdentifier(IApplicationContextDetails ctx)
        {
            return new ItemObjectIdentifier(ctx, KnownObjectNames.ReportCenter.Value, "0");
        }

        public static ItemObjectIdentifier NoneItemIdentifier(IApplicationContextDetails ctx)
        {
            return new ItemObjectIdentifier(ctx, KnownObjectNames.NONE_ITEM_TYPE.Value, "0");
        }

        /// <summary>
        /// Returns true when the type matches any of the known object names after folder mapping;
        /// the comparison is case-sensitive.
        /// </summary>
        public static bool IsCustomObjectType(ItemObjectIdentifier identity)
        {
            foreach (var name in KnownObjectNames.AllItems)
            {
                if (identity.ObjectType.IsType(name.Value))
                {
                    return true;
                }
            }
            return false;
        }

        public ItemObjectIdentifier(IApplicationContextDetails ctx, string type, string id)
        {
            _type = new ItemObjectType(ctx, type);
            _id = new ItemObjectId(id);
        }


        /// <summary>
        /// For example, a known type with an empty id is New, except that an "Item" folder type
        /// with no id gives None.
        /// </summary>
        public DataState State
        {
            get
            {
                if (_type.None)
                {
                    return DataState.None;
                }

                if (_id.None)
                {
                    if (_type.FolderType == "Item")
                    {
                        return DataState.None;
                    }
                    else
                    {
                        return DataState.New;
                    }
                }

                return DataState.Existing;
            }
        }

        /// <summary>
        /// The "::" separator differs from the ";" used by AsId, so the two keys are not
        /// interchangeable.
        /// </summary>
        public string ToUniqueKey()
        {
            return string.Format("{0}::{1}", _type.AsId(), _id.AsId());
        }

        /// <summary>
        /// Checks for equivalence
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ItemObjectIdentifier oid = obj as ItemObjectIdentifier;
            if (oid == null)
            {
                return false;
            }

            // Types are compared by mapped folder, so raw names that map to the same folder
            // compare equal.
            return _type.Equals(oid._type) && _id.Equals(oid._id);
        }

        /// <summary>
        /// Gets the hash code of the two components
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // XOR of the parts; equal identifiers always hash alike.
            return _type.GetHashCode() ^ _id.GetHashCode();
        }

        #region IPropertyBagItem Members

        /// <summary>
        /// Adds this type to a bag as metadata
        /// </summary>
        /// <param name="bag"></param>
        public void Add(PropertyBag bag)
        {
            _type.Add(bag);
            _id.Add(bag);
        }

        #endregion

        /// <summary>
        /// Type of this object
        /// </summary>
        public ItemObjectType ObjectType
        {
            get { return _type; }
        }

        /// <summary>
        /// Identity of object
        /// </summary>
        public ItemObjectId ObjectId
        {
            get { return _id; }
        }

        /// <summary>
        /// Queue for this object
        /// </summary>
        public QueueName QueueName
        {
            get
            {
                return _type.QueueName;
            }
        }

        /// <summary>
        /// Convert this to an identifier string
        /// </summary>
        /// <returns></returns>
        public string AsId()
        {
            return string.Format("{0};{1}", _type.AsId(), _id.AsId());
        }

        /// <summary>
        /// Get an identifier
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="bag"></param>
        /// <returns></returns>
        public static ItemObjectIdentifier Get(IApplicationContextDetails ctx, PropertyBag bag)
        {
            ItemObjectType type = ItemObjectType.Get(ctx, bag);
            ItemObjectId id = ItemObjectId.Get(bag);
            return new ItemObjectIdentifier(type, id);
        }

        /// <summary>
        /// Converts this to a PropertyBag containing this object type and ID.
        /// </summary>
        /// <returns></returns>
        public MetaData AsMetaData()
        {
            // Only complete identifiers become metadata; callers must handle null.
            if(_type.None || _id.None)
            {
                return null;
            }

            // The type and id are stored under the same bag keys that Get reads back.
            PropertyBag bag = PropertyBag.New();
            _type.Add(bag);
            _id.Add(bag);

            return bag.AsMetaData();
        }

        /// <summary>
        /// Used by Get to wrap values already read from a bag, without mapping the type a second
        /// time.
        /// </summary>
        ItemObjectIdentifier(ItemObjectType type, ItemObjectId id)
        {
            _type = type;
            _id = id;
        }
    }

    /// <summary>
    /// State of a given object
    /// </summary>
    public enum DataState
    {
        /// <summary>
        /// This object is new
        /// </summary>
        New,

        /// <summary>
        /// None object
        /// </summary>
        None,

        /// <summary>
        /// Actual QuickBooks object
        /// </summary>
        Existing,

        /// <summary>
        /// The object's record is open in the host
        /// </summary>
        Open,

        /// <summary>
        /// The object's record has been closed in the host
        /// </summary>
        Closed,
    }
}
