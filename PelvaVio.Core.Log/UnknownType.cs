namespace PelvaVio.Core.Log
{
	/// <summary>
	/// Stands for the type of a logger or a debug location whose real type could not be found.
	/// </summary>
	public sealed class UnknownType
	{
	}
}
