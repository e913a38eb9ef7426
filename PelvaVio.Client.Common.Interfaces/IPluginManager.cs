/*
 * Registers plugins and starts or stops them as a group.
 */
namespace PelvaVio.Client.Common.Interfaces
{
	public interface IPluginManager
	{
		void RegisterPlugin(IPlugin plugin);

		bool Start(string executingApplication, string[] args);

		void Stop();
	}
}
