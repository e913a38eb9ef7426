/*
 * Declares an application event that publishes itself given host information.
 */
namespace PelvaVio.Client.Common.Interfaces.Events
{
	public interface IApplicationEvent
	{
		void Publish(HostInfo hostInfo);
	}
}
