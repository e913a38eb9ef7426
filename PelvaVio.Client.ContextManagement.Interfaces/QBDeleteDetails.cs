using System;
using PelvaVio.Core.EventBroker;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An EventArgs to communicate an IApplicationContext and a HostInfo
    /// </summary>
    [Serializable]
    public class QBDeleteDetails : IQBDataInfo, IHaveUserContext
    {
        readonly IApplicationContextDetails _details;
        readonly ItemObjectIdentifier _identifier;

        /// <summary>
        /// Create an event with the IApplicationContext and HostInfo
        /// </summary>
        /// <param name="details"></param>
        /// <param name="identifier"></param>
        public QBDeleteDetails(IApplicationContextDetails details, ItemObjectIdentifier identifier)
        {
            _details = details;
            _identifier = identifier;
        }


        /// <summary>
        /// IApplicationContext of this event
        /// </summary>
        public ItemObjectIdentifier Id
        {
            get
            {
                return _identifier;
            }
        }

        /// <summary>
        /// The user context comes from the details, which therefore must also implement
        /// IHaveUserContext, or this cast throws.
        /// </summary>
        IUserContext IHaveUserContext.Context
        {
            get { return ((IHaveUserContext)_details).Context; }
        }

        public IApplicationContextDetails ApplicationDetails
        {
            get { return _details; }
        }

    }
}
