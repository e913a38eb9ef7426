using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Implementation of IApplicationEvent to provide a method for opening a database attributed to our application
    /// </summary>
    public class OpenEvent : IApplicationEvent
    {
        /// <summary>
        /// The flag is passed through to the context manager's open so that it can handle a
        /// brand-new company differently.
        /// </summary>
        IApplicationContextDetails _details;
        bool _newCompany;

        /// <summary>
        /// Construct the request to open a new application context on the other side
        /// </summary>
        /// <param name="details">Information about the 'other side'</param>
        /// <param name="newCompany">Is this a new company</param>
        public OpenEvent(IApplicationContextDetails details, bool newCompany)
        {
            _details = details;
            _newCompany = newCompany;
        }

        /// <summary>
        /// Ask the other side to request a new context be opened for us
        /// </summary>
        /// <param name="hostInfo"></param>
        public void Publish(HostInfo hostInfo)
        {
            // Sends the open through the context manager for the given host.
            ServiceManager.Instance.Get<IContextManager>()[hostInfo].OpenDatabase(_details, _newCompany);
        }

    }
}
