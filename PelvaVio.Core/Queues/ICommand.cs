namespace PelvaVio.Core.Queues
{
	/// <summary>
	/// A unit of work run by a queue worker; the worker disposes it after Execute returns.
	/// </summary>
	public interface ICommand : System.IDisposable
	{
		void Execute(IShutdownState state);
	}
}
