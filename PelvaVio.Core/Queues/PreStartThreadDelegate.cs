namespace PelvaVio.Core.Queues
{
	/// <summary>
	/// Called with each new pool thread before it starts.
	/// </summary>
	public delegate void PreStartThreadDelegate(System.Threading.Thread thread);
}
