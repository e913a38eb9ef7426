/*
 * Keeps a locked list of plugins. RegisterPlugin appends to it, and Start runs every registered
 * plugin and reports whether all of them succeeded. Stop stops each plugin and empties the list,
 * so plugins must be registered again before the next Start.
 */
using System.Collections.Generic;
using PelvaVio.Client.Common.Interfaces;
using PelvaVio.Core;
using PelvaVio.Core.Threading.Interfaces;

namespace PelvaVio.Client.Common.Implementation
{
	[ServiceImplementation(
		  ServiceLocation.Local,
		  ServiceConfiguration.SingleGlobalInstance, typeof(IPluginManager))]
	internal class PluginManager : IPluginManager
	{
		List<IPlugin> _plugins = new List<IPlugin>();

		#region IPluginManager Members

		public void RegisterPlugin(IPlugin plugin)
		{
			ParameterChecker.NotNull(plugin);
			lock (_plugins)
			{
				_plugins.Add(plugin);
			}
		}

		public bool Start(string executingApplication, string[] args)
		{
			lock (_plugins)
			{
				bool success = true;
				foreach (IPlugin plugin in _plugins)
				{
					// &= does not short-circuit, so later plugins still start after one returns
					// false; for example, results true, false, true give false overall.
					success &= plugin.Start(executingApplication, args);
				}
				if (!success) return false;
			}
			return true;
		}
		public void Stop()
		{
			lock (_plugins)
			{
				foreach (IPlugin plugin in _plugins)
				{
					plugin.Stop();
				}
				_plugins.Clear();
			}
		}

		#endregion
	}

}
