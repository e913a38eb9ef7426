namespace PelvaVio.Core.Queues
{
	/// <summary>
	/// A method queued as a command.
	/// </summary>
	public delegate void CommandDelegate(IShutdownState state);
}
