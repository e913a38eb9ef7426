/*
 * Task context bound to CommonTasks.CheckForUpdates, plus a settable AutomaticUpdate flag that
 * starts false.
 */
using PelvaVio.Client.Common.Interfaces.Tasks;

namespace PelvaVio.Client.Common.Interfaces.Events
{
	public class CheckForUpdatesContext : IUITaskContext
	{
		public CheckForUpdatesContext() : base(CommonTasks.CheckForUpdates) {}

		public bool AutomaticUpdate { get; set; }
	}
}
