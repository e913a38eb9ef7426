namespace PelvaVio.Core
{
	/// <summary>
	/// The environment the application is deployed in, as the "Environment" app setting names it.
	/// </summary>
	public enum EnvironmentType
	{
		Production,
		Development,
	}
}
