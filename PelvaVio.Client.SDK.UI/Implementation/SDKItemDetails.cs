/*
 * Holds an immutable description of an SDK item: its state, object type and id, display name,
 * description and auto-naming style. Dispatch chooses a StateManager state from the item's state.
 * CreateMetaData builds version-2 metadata from the type, id and naming style, and GetDetails
 * passes that metadata, with the name and description, to ItemDetailInfo.Fetch. Equality looks
 * only at type and id, so items in different states or with different names can be equal.
 */
using System;
using PelvaVio.Client.BusinessObjects;
using AppContext = PelvaVio.Client.BusinessObjects.AppContext;
using PelvaVio.Client.SDK.UI.Bases;
using PelvaVio.Client.SDK.UI.States;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;

namespace PelvaVio.Client.SDK.UI.Implementation
{
    class SDKItemDetails : Equatable<SDKItemDetails>
    {
        /// <summary>
        /// Shared empty item; its type and id are null, so any item with both null is equal to it.
        /// </summary>
        public static readonly SDKItemDetails None = new SDKItemDetails(SDKItemState.None);
        readonly SDKItemState _state;
        readonly string _objectType;
        readonly string _objectId;
        readonly string _objectName;
        readonly string _objectDesc;
        readonly AutoNamingStyle _autoNaming;

        /// <summary>
        /// Leaves type, id, name and description null, and sets auto naming to Both.
        /// </summary>
        public SDKItemDetails(SDKItemState state)
        {
            _state = state;
            _autoNaming = AutoNamingStyle.Both;
        }

        public SDKItemDetails(SDKItemState state, string objectType, string objectId, AutoNamingStyle autoNaming, string objectName, string objectDesc)
        {
            _state = state;
            _objectId = objectId;
            _objectType = objectType;
            _objectName = objectName;
            _objectDesc = objectDesc;
            _autoNaming = autoNaming;
        }

        public bool IsNone
        {
            get { return _state == SDKItemState.None; }
        }

        public bool IsNew
        {
            get { return _state == SDKItemState.New; }
        }

        public bool IsExisting
        {
            get { return _state == SDKItemState.Existing; }
        }

        public bool IsMultiItem
        {
            get { return _state == SDKItemState.MultiItem; }
        }

        /// <summary>
        /// MultiItem and None both fall through to state.None().
        /// </summary>
        public BaseState Dispatch(StateManager state)
        {
            if (IsNew)
                return state.New(this);

            if (IsExisting)
                return state.Item(this);

            return state.None();
        }

        string ObjectType
        {
            get { return _objectType; }
        }

        string ObjectId
        {
            get { return _objectId; }
        }

        public string ObjectName
        {
            get { return _objectName; }
        }

        public string ObjectDesc
        {
            get { return _objectDesc; }
        }

        public MetaData CreateMetaData()
        {
            return new MetaData
                       {
                           Version = 2,
                           ObjectType = ObjectType,
                           ApplicationId = ObjectId,
                           UsesAutoName = _autoNaming
                       };
        }

        /// <summary>
        /// State, name, description and naming style are ignored, so a New and an Existing item
        /// with the same type and id are equal.
        /// </summary>
        public override bool Equals(SDKItemDetails other)
        {
            if (other == null || this.ObjectType != other.ObjectType || this.ObjectId != other.ObjectId)
                return false;

            return true;
        }

        /// <summary>
        /// Hashes the id only, which agrees with Equals because equal items share an id; a null id
        /// hashes to 0.
        /// </summary>
        protected override int HashCode
        {
            get { return ObjectId == null ? 0 : ObjectId.GetHashCode(); }
        }

        /// <summary>
        /// bFetchFromServer is passed straight to ItemDetailInfo.Fetch together with freshly built
        /// metadata.
        /// </summary>
        public ItemDetailInfo GetDetails(AppContext appContext, bool bFetchFromServer)
        {
            return ItemDetailInfo.Fetch(appContext, CreateMetaData(), ObjectName, ObjectDesc, bFetchFromServer);
        }
    }
}
