namespace PelvaVio.Core.Queues
{
	/// <summary>
	/// Lets running work see that its queue is shutting down.
	/// </summary>
	public interface IShutdownState
	{
		/// <summary>
		/// Signalled once shutdown has begun.
		/// </summary>
		System.Threading.WaitHandle ShutdownSignal { get; }

		/// <summary>
		/// True once shutdown has begun.
		/// </summary>
		bool ShutdownState { get; }
	}
}
