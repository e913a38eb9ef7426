namespace PelvaVio.Core
{
	/// <summary>
	/// Handler of the errors reported to ExceptionHandling.
	/// </summary>
	public delegate void ErrorHandler(object sender, ExceptionEventArgs args);
}
