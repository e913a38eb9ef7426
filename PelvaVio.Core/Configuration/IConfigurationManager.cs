namespace PelvaVio.Core.Configuration
{
	using Services;

	/// <summary>
	/// Application settings (transient values, a mapped configuration file, then the application's
	/// configuration file) and per-user settings stored under the application's user key. User
	/// paths use PathChar between their parts.
	/// </summary>
	public interface IConfigurationManager
	{
		string[] GetConnections(ConnectionType connectionType, string connection);

		/// <summary>
		/// Returns null when no source has the property.
		/// </summary>
		string GetAppProperty(string name);

		IPropertyItem GetUserProperty(string name);

		IPropertyItem GetUserProperty(string path, string name);

		void SetUserProperty(string path, IPropertyItem item);

		IPropertyContainer GetUserProperties(string path);

		void SetUserProperties(string path, IPropertyContainer container);

		void DeleteUserItem(string path);

		void DeleteUserItem(string path, string name);

		void DeleteUserContainer(string path);

		/// <summary>
		/// Returns the decrypted property, or null when it is missing or cannot be decrypted.
		/// </summary>
		IPropertyItem GetSecureUserProperty(string name);

		IPropertyItem GetSecureUserProperty(string path, string name);

		/// <summary>
		/// Stores the item with its value encrypted for the current user.
		/// </summary>
		void SetSecureUserProperty(string path, IPropertyItem item);

		char PathChar { get; }

		void SetTransientAppProperty(string name, string value);

		void SetTransientConnectionString(string name, string value);

		void SetMappedConfigurationFile(string mappedConfigurationFilePath);

		/// <summary>
		/// Returns the "loading" section, or null when there is none.
		/// </summary>
		LoaderConfigSection GetLoaderConfigSection();
	}
}
