/*
 * A single-method contract for asking an object to refresh its state.
 */
namespace PelvaVio.Client.SDK.Implementation.ObjectModel
{
	public interface IRefreshContext
	{
		void Refresh();
	}
}
