/*
 * A plugin started with the host application name and arguments, then stopped.
 */
namespace PelvaVio.Client.Common.Interfaces
{
	public interface IPlugin
	{
		bool Start(string executingApplication, string[] args);

		void Stop();
	}
}
