/*
 * Interface for client update services: check for updates, get a check task, run updates.
 */
using PelvaVio.Core.Threading.Interfaces;
using PelvaVio.Core.Threading;

namespace PelvaVio
{
	public interface IUpdater
	{
		void CheckForUpdate();
		void CheckForUpdate(IStatusComplete status);
		ExecuteTaskDelegate CreateCheckForUpdateTask();
		void ExecuteUpdate(IStatusComplete status);
	}
}
