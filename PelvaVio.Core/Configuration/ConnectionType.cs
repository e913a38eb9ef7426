namespace PelvaVio.Core.Configuration
{
	/// <summary>
	/// The kind of connection a connection string is asked for.
	/// </summary>
	public enum ConnectionType
	{
	}
}
