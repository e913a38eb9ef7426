namespace PelvaVio.Core.Configuration
{
	/// <summary>
	/// Adds typed application settings: a missing, empty or unreadable value gives the default.
	/// </summary>
	public interface IConfigurationManagerEx : IConfigurationManager
	{
		string GetAppProperty(string name, string defaultValue);

		bool GetAppProperty(string name, bool defaultValue);

		int GetAppProperty(string name, int defaultValue);
	}
}
