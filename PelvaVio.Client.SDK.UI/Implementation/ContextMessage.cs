using System;
using System.Runtime.InteropServices;
using PelvaVio.Client.SDK.Implementation.ObjectModel;
using PelvaVio.Shared.DataLayer.Criteria.Interfaces;
using PelvaVio.Core;
using CommonTypes = PelvaVio.Shared.DataLayer.Criteria.Interfaces.CommonTypes;
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.SDK.UI.Implementation
{
    /// <summary>
    /// Provide a way to communicate and create new items
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ContextMessage
        : ComInstanceBase, Interop.PelvaVio.Client.SDK.IContextMessage, IDisposable
    {
        private readonly IContextDispatch _context;
        private SDKItemState _objectState;
        private string _objectType, _objectId;
        private string _objectName, _objectDesc;
        private CommonTypes.AutoNamingStyle _autoNaming;
        /// <summary>
        /// A null identity marks a field as unset. Dispose resets every field to this value.
        /// </summary>
        private const string EmptyIdentity = null;

	    #region Constructors

        internal ContextMessage( IContextDispatch context )
		{
            _autoNaming  = CommonTypes.AutoNamingStyle.Both;
            _objectState = SDKItemState.None;
            _context     = Check.NotNull(context);
		}

	    #endregion
        #region Lifetime Management

        /// <summary>
        /// Destroys the HCContextMessage
        /// </summary>
        public void Dispose()
        {
            _objectState = SDKItemState.None;
            _objectType = _objectId = EmptyIdentity;
            _objectName = _objectDesc = EmptyIdentity;
        }

	    #endregion
	    #region Client API (Get)

        /// <summary>
        /// Retrieves the ObjectType.
        /// </summary>
        public string ObjectType
		{
			get{return _objectType;}
		}

        /// <summary>
        /// Retrieves the BelnoRen identity
        /// </summary>
        public string ObjectId
        {
            get{return _objectId;}
        }

        #endregion
        #region Client API (Set)

        /// <summary>
        /// Sets the application to a known object type.
        /// </summary>
        /// <param name="objectTypeId">The ContentType<!--(SmartFolder, etc)--></param>
        /// <returns>A temporary interface for you to include additional object information.</returns>
        public Interop.PelvaVio.Client.SDK.IContextNewItem SetNewItem( string objectTypeId )
        {
            // Each message can be given an identity only once. A second SetNewItem, SetRecordType
            // or SetRecordTypeWithId call throws until Dispose resets the state to None.
            Check.Assert<InvalidOperationException>(_objectState == SDKItemState.None);
            _objectState   = SDKItemState.New;
            _objectType    = Check.NotEmpty(objectTypeId);
            // A new item borrows the context id as its temporary identity, and it is swapped for
            // the real id when the item is committed.
            _objectId      = _context.ApplicationContextId;
            return _context.CreateNew(this);
        }

		/// <summary>
		/// Sets the application to a known object type.
		/// </summary>
		/// <param name="objectTypeId">The ContentType<!--(SmartFolder, etc)--></param>
		public void SetRecordType( string objectTypeId )
		{
            Check.Assert<InvalidOperationException>(_objectState == SDKItemState.None);
            _objectState   = SDKItemState.Existing;
            _objectType    = Check.NotEmpty(objectTypeId);
            _objectId      = EmptyIdentity;
		}

		/// <summary>
		/// Sets the application to a known object type.
		/// </summary>
		/// <param name="objectTypeId">The ContentType<!--(SmartFolder, etc)--></param>
		/// <param name="contentIdentity">The entity Id</param>
		public void SetRecordTypeWithId( string objectTypeId, string contentIdentity )
		{
            Check.Assert<InvalidOperationException>(_objectState == SDKItemState.None);
            _objectState   = SDKItemState.Existing;
            _objectType    = Check.NotEmpty(objectTypeId);
            _objectId      = Check.NotEmpty(contentIdentity);
		}

        /// <summary>
        /// Sets the application's object with suggested name information
        /// </summary>
        public void SetSuggestedName( string contentAutoTitle, string contentAutoDescription )
        {
            _objectName  = Check.NotEmpty(contentAutoTitle);
            _objectDesc  = Check.NotNull(contentAutoDescription);
            // Supplying names switches from automatic naming to the given names only.
            _autoNaming  = CommonTypes.AutoNamingStyle.None;
        }

        /// <summary>
        /// Establish the selection state.
        /// </summary>
        public void Commit()
        {
            _context.SetCurrentItem(CreateItemDetails());
        }

	    #endregion
	    #region Implementation Helpers
        #region Internal Interface

        internal SDKItemState ObjectState
        {
            get { return _objectState; }
        }

        internal SDKItemDetails CreateItemDetails()
        {
            return CreateItemDetails(ObjectState, ObjectId);
        }

        internal SDKItemDetails CreateItemDetails( SDKItemState itemState, string objectId )
        {
            return new SDKItemDetails(itemState, _objectType, objectId, _autoNaming, _objectName, _objectDesc);
        }

        #endregion
        #endregion
    }

    /// <summary>
    /// Context Management for New Items
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ContextNewItem
        : ComInstanceBase, Interop.PelvaVio.Client.SDK.IContextNewItem
    {
        private readonly IContextDispatch _context;
        private readonly ContextMessage _message;

        #region Construction

        internal ContextNewItem( IContextDispatch context, ContextMessage message )
        {
            _context = context;
            _message = message;
        }

        #endregion
        #region Containment Api

        /// <summary>
        /// Semantic notation that associates a file name and/or description with the object being committed
        /// </summary>
        public void SetSuggestedName( string contentAutoTitle, string contentAutoDescription )
        {
            _message.SetSuggestedName(contentAutoTitle, contentAutoDescription);
        }

        /// <summary>
        /// Commit the new object.  Notifies BelnoRen that the object is committed to the repository and BelnoRen will take ownership.
        /// </summary>
        public void Commit( string contentIdentity )
        {
            // Commit requires a non-empty id and an item still in the New state. The message is
            // disposed even if CommitObject throws, so a second commit fails the state check.
            Check.NotEmpty(contentIdentity);
            Check.Assert<InvalidOperationException>(_message.ObjectState == SDKItemState.New);
            try
            {
                // The old details carry the temporary context id, while the new details carry the
                // Existing state and the caller's id. All other fields are shared.
                var oldDetails = _message.CreateItemDetails();
                var newDetails = _message.CreateItemDetails(SDKItemState.Existing, contentIdentity);
                _context.CommitObject(oldDetails, newDetails);
            }
            finally
            {
                _message.Dispose();
            }
        }

        /// <summary>
        /// Remove the new object - no other action is taken.
        /// </summary>
        public void AbandonItem()
        {
            // Abandoning something that is not a new item, or that was already committed or
            // abandoned, is silently ignored.
            if ( _message.ObjectState == SDKItemState.New )
            {
                try
                {
                    var oldDetails = _message.CreateItemDetails();
                    _context.AbandonObject(oldDetails);
                }
                finally
                {
                    _message.Dispose();
                }
            }
        }

        #endregion
    }

    class SDKHostInfo : HostInfo
    {
        private IntPtr _hWindow;

        public SDKHostInfo(IntPtr hWnd, string appType)
            : base(appType, appType, 0, 0, String.Empty)
        {
            _hWindow = hWnd;
        }

        public override IntPtr HWnd
        {
            get { return _hWindow; }
        }

        public void SetOwner( IntPtr hwndOwner )
        {
            _hWindow = hwndOwner;
        }
    }
}
