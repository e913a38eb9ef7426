namespace PelvaVio.Core.Configuration
{
	using System;
	using Services;
	using Core.Log;


/// <summary>
/// A set of methods for managing application configuration.
/// </summary>
[ServiceImplementation(ServiceLocation.Shared, ServiceConfiguration.All, typeof(IConfigurationManagerEx),
	Priority = ServiceLoadPriority.Core)]
internal class DefaultConfigurationManagerEx : IConfigurationManagerEx, IConfigurationManager
{
	/// <summary>
	/// Filled on first use, so the service manager must be able to resolve IConfigurationManager by
	/// the time any member here is called.
	/// </summary>
	private IConfigurationManager _cfgMan;

	private IConfigurationManager CfgManager
	{
		get
		{
			if (_cfgMan == null) _cfgMan = ServiceManager.Instance.Get<IConfigurationManager>();
			return _cfgMan;
		}
	}

	/// <summary>
	/// Parses enum values by name or numeric text, case-sensitively; a missing or unparsable value
	/// gives the default, and an unparsable one logs a warning.
	/// </summary>
	public T GetAppProperty<T>(string name, T defaultValue)
	{
		// Throws NotImplementedException for any T that is not an enum.
		if (!typeof(T).IsEnum)
			throw new NotImplementedException("This is currently only implemented for enumerated types.");

		var value = GetAppProperty(name);
		if (string.IsNullOrEmpty(value)) return defaultValue;

		try
		{
			// Enum.Parse also accepts numbers that match no named member, so "99" parses even when
			// no member has that value.
			return (T)Enum.Parse(typeof(T), value);
		}
		catch (Exception ex)
		{
			LogManager.GetLogger().Warn($"Unable to parse '{value}' as type {typeof(T)}.", ex);
			return defaultValue;
		}
	}

	#region Implementation of IConfigurationManager

	/// <summary>
	/// Gets the connection for the given connection name.
	/// </summary>
	/// <param name="connection">The name of the connection.</param>
	public string[] GetConnections(ConnectionType connectionType, string connection)
	{
		return CfgManager.GetConnections(connectionType, connection);
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <returns>The string value of the application property, or <see langword="null"/>.</returns>
	public string GetAppProperty(string name)
	{
		return CfgManager.GetAppProperty(name);
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The string value of the application property, or <paramref name="defaultValue"/>.</returns>
	public string GetAppProperty(string name, string defaultValue)
	{
		// Empty strings count as unset, so a value configured as "" still gives the default.
		string retVal = GetAppProperty(name);
		if (string.IsNullOrEmpty(retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The boolean value of the application property, or <paramref name="defaultValue"/>.</returns>
	public bool GetAppProperty(string name, bool defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Accepts only "true" or "false" in any case, with surrounding whitespace; "1" or "yes"
		// give the default.
		if (!bool.TryParse(propValue, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The integer value of the application property, or <paramref name="defaultValue"/>.</returns>
	public int GetAppProperty(string name, int defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Out-of-range text such as "99999999999" fails to parse and gives the default rather than
		// overflowing.
		if (!int.TryParse(propValue, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The double value of the application property, or <paramref name="defaultValue"/>.</returns>
	public double GetAppProperty(string name, double defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Parsing uses the current culture, so "1.5" may not parse where ',' is the decimal
		// separator.
		if (!double.TryParse(propValue, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The absolute URI value of the application property, or <paramref name="defaultValue"/>.</returns>
	public Uri GetAppProperty(string name, Uri defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Relative URIs such as "/api" are rejected and give the default.
		if (!Uri.TryCreate(propValue, UriKind.Absolute, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The date value of the application property, or <paramref name="defaultValue"/>.</returns>
	public DateTime GetAppProperty(string name, DateTime defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Parsed with the current culture, so the same text can give different dates on different
		// machines.
		if (!DateTime.TryParse(propValue, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Gets the application property value for the named property.
	/// </summary>
	/// <param name="name">The name of the application property.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The time span value of the application property, or <paramref name="defaultValue"/>.</returns>
	public TimeSpan GetAppProperty(string name, TimeSpan defaultValue)
	{
		var propValue = GetAppProperty(name);
		if (string.IsNullOrEmpty(propValue))
			return defaultValue;
		// Accepts forms like "00:05:00"; a plain number such as "5" is read as days.
		if (!TimeSpan.TryParse(propValue, out var retVal))
			return defaultValue;
		return retVal;
	}

	/// <summary>
	/// Deletes the item at the specified path.
	/// </summary>
	/// <param name="path">The reference path for this item.</param>
	public void DeleteUserItem(string path)
	{
		CfgManager.DeleteUserItem(path);
	}

	/// <summary>
	/// Deletes the container at the specified path.
	/// </summary>
	/// <param name="path">The reference path for this container.</param>
	public void DeleteUserContainer(string path)
	{
		CfgManager.DeleteUserContainer(path);
	}

	/// <summary>
	/// Gets the specified user property.
	/// </summary>
	/// <param name="path">The path name for the property.</param>
	/// <returns>The value of the property stored at <paramref name="path"/>.</returns>
	public IPropertyItem GetUserProperty(string path)
	{
		return CfgManager.GetUserProperty(path);
	}

	/// <summary>
	/// Gets the user properties for the given category.
	/// </summary>
	/// <param name="path">The reference path for this container.</param>
	public IPropertyContainer GetUserProperties(string path)
	{
		return CfgManager.GetUserProperties(path);
	}

	/// <summary>
	/// Sets the user properties for the given category.
	/// </summary>
	/// <param name="path">The reference path for this container.</param>
	/// <param name="container">The container to save.</param>
	public void SetUserProperties(string path, IPropertyContainer container)
	{
		CfgManager.SetUserProperties(path, container);
	}

	/// <summary>
	/// Sets the specified user property.
	/// </summary>
	/// <param name="path">The reference path for the property.</param>
	/// <param name="item">The item to save.</param>
	public void SetUserProperty(string path, IPropertyItem item)
	{
		CfgManager.SetUserProperty(path, item);
	}

	/// <summary>
	/// Gets the secure user property, decrypting & decoding it before returning it.
	/// </summary>
	public IPropertyItem GetSecureUserProperty(string name)
	{
		return CfgManager.GetSecureUserProperty(name);
	}

	/// <summary>
	/// Sets the secure user property, encoding and encrypting it before storing it.
	/// </summary>
	public void SetSecureUserProperty(string name, IPropertyItem data)
	{
		CfgManager.SetSecureUserProperty(name, data);
	}

	#endregion

	#region Implementation of IConfigurationManagerEx

	public char PathChar { get { return CfgManager.PathChar; } }

	public IPropertyItem GetUserProperty(string path, string name)
	{
		return CfgManager.GetUserProperty(path, name);
	}

	public IPropertyItem GetSecureUserProperty(string path, string name)
	{
		return CfgManager.GetSecureUserProperty(path, name);
	}

	public void DeleteUserItem(string path, string name)
	{
		CfgManager.DeleteUserItem(path, name);
	}

	public void SetTransientAppProperty(string name, string value)
	{
		CfgManager.SetTransientAppProperty(name, value);
	}

	/// <summary>
	/// Forwards to SetTransientConnectionString, so the value is stored among the transient
	/// connection strings.
	/// </summary>
	public void SetTransientConnectionString(string name, string value)
	{
		CfgManager.SetTransientConnectionString(name, value);
	}

	public void SetMappedConfigurationFile(string mappedConfigurationFilePath)
	{
		CfgManager.SetMappedConfigurationFile(mappedConfigurationFilePath);
	}

	public LoaderConfigSection GetLoaderConfigSection()
	{
		return CfgManager.GetLoaderConfigSection();
	}

	#endregion

}
}
