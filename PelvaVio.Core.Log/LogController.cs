namespace PelvaVio.Core.Log
{
	/// <summary>
	/// Log control types.
	/// </summary>
	public static class LogController
	{
		/// <summary>
		/// Outcome of a logged operation.
		/// </summary>
		public enum Outcome
		{
		}
	}
}
