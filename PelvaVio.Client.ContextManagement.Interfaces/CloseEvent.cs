using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;
using PelvaVio.Client.BusinessObjects;
using PelvaVio.Core;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
	/// <summary>
	/// Implementation of IApplicationEvent to provide a method for closing a database attributed to our application
	/// </summary>
	public class CloseEvent : IApplicationEvent
	{
		readonly IApplicationContextDetails _details;

		/// <summary>
		/// Construct the close event with information about the client connection
		/// </summary>
		/// <param name="details">Details of HostInfo</param>
		public CloseEvent(IApplicationContextDetails details)
		{
			_details = details;
		}

		/// <summary>
		/// Create the request to close the server side version of this context on
		/// the remote machine.
		/// </summary>
		/// <param name="hostInfo"></param>
		public void Publish(HostInfo hostInfo)
		{
			// Forwards the close to the context manager for this host; the details passed to the
			// constructor are not used here.
			ServiceManager.Instance.Get<IContextManager>()[hostInfo].CloseDatabase();
		}
   }
}
