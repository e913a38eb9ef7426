namespace PelvaVio.Core.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Security.Cryptography;
	using System.Xml;
	using Constants;
	using Core.Crypto;
	using Microsoft.Win32;
	using Services;
	using Utils;
	using Core.Log;

	/// <summary>
	/// Assists in the management of the applications configuration.  Configuration properties may accessed and changed
	/// through the properties/methods of this class.
	/// </summary>
	internal class DefaultConfigurationManager : IConfigurationManager
	{
		private static readonly ILog Logger = LogManager.GetLogger();
		private System.Configuration.Configuration _mappedConfiguration = null;
		/// <summary>
		/// Values set at runtime take precedence over both the mapped file and the default config
		/// file in GetRawPropertyValue.
		/// </summary>
		private Dictionary<string, string> _transientProperties = new Dictionary<string, string>();
		private Dictionary<string, bool> _validDomainNames = new Dictionary<string, Boolean>(StringComparer.OrdinalIgnoreCase);
		/// <summary>
		/// Transient connection strings set at runtime; GetConnections checks these before the
		/// mapped file and the default config file.
		/// </summary>
		private Dictionary<string, string> _connectionString = new Dictionary<string, string>();

		/// <summary>
		/// Initializes a new instance of the <see cref="DefaultConfigurationManager"/> class.
		/// </summary>
		internal DefaultConfigurationManager(EnvironmentType environmentType)
		{
			Logger.InfoFormat("IConfigurationManager(environmentType = {0})", environmentType);
		}


		#region Implementation of IConfigurationManager

		/// <summary>
		/// Gets the connection for the given connection name.
		/// </summary>
		/// <param name="connection">The name of the connection.</param>
		public string[] GetConnections(ConnectionType connectionType, string connection)
		{
			// Check first for a transient connection string.
			if (_connectionString.ContainsKey(connection))
				return new string[] { _connectionString[connection] };

			//Next, check for a mapped configuration file.
			if (_mappedConfiguration != null)
			{
				// A mapped file that lacks the connection, or holds an empty string for it, falls
				// through to the default configuration file rather than returning nothing.
				ConnectionStringsSection? cs = _mappedConfiguration.ConnectionStrings;
				if (cs != null)
				{
					ConnectionStringSettingsCollection? connections = cs.ConnectionStrings;
					string? connectionString = connections[connection]?.ConnectionString;
					if (!string.IsNullOrEmpty(connectionString))
						return new string[] { connectionString };
				}
			}

			// Else, use the default configuration file.
			return System.Configuration.ConfigurationManager.ConnectionStrings[connection] == null
				? new string[0]
				: new string[] { System.Configuration.ConfigurationManager.ConnectionStrings[connection].ConnectionString };
		}

		/// <summary>
		/// Gets the application property value for the named property.
		/// </summary>
		/// <param name="name">The name of the application property.</param>
		/// <returns>The string value of the application property, or <see langword="null"/>.</returns>
		public string GetAppProperty(string name)
		{
			string? retVal = GetRawPropertyValue(name);
			return retVal;
		}

		private string? GetRawPropertyValue(string? name)
		{
			// Lookup order is transient values, then the mapped file, then the default
			// appSettings; the first hit wins even if it is empty. A null name makes ContainsKey
			// throw ArgumentNullException.
			if (_transientProperties.ContainsKey(name))
				return _transientProperties[name];
			if (_mappedConfiguration != null)
			{
				AppSettingsSection appSettings = _mappedConfiguration.AppSettings;
				if (appSettings != null)
				{
					KeyValueConfigurationElement item = appSettings.Settings[name];
					if (item != null)
						return appSettings.Settings[name].Value;
				}
			}
			// Returns null when the name appears in none of the three sources.
			return System.Configuration.ConfigurationManager.AppSettings[name];
		}

		/// <summary>
		/// Gets the specified user property.
		/// </summary>
		/// <param name="name">The path name for the property.</param>
		/// <returns>The value of the property stored at <paramref name="name"/>.</returns>		
		public IPropertyItem GetUserProperty(string name)
		{
			return GetUserPropertyText(name);
		}

		/// <summary>
		/// Sets the specified user property.
		/// </summary>
		/// <param name="path">The reference path for the property.</param>
		/// <param name="item">The item to save.</param>		
		public void SetUserProperty(string path, IPropertyItem item)
		{
			SetUserPropertyText(path, item);
		}

		/// <summary>
		/// Sets the user properties for the given category.
		/// </summary>
		/// <param name="path">The reference path for this container.</param>
		/// <param name="container">The container to save.</param>		
		public void SetUserProperties(string path, IPropertyContainer container)
		{
			// Builds the registry path by joining with '/', so a container named "Grid" under path
			// "Ui" is written at "Ui/Grid"; an empty path writes the container at the root of the
			// application key.
			path = string.IsNullOrEmpty(path)
				? container.Name
				: string.Format("{0}/{1}", path, container.Name);
			foreach (IPropertyItem item in container.Items)
				SetUserProperty(path, item);
			// Recurses depth-first so every descendant container is written beneath its parent's
			// path.
			foreach (IPropertyContainer child in container.Children)
			{
				SetUserProperties(path, child);
			}
		}

		/// <summary>
		/// Deletes the item at the specified path.
		/// </summary>
		/// <param name="path">The reference path for this item.</param>
		public void DeleteUserItem(string path)
		{
			string key;
			string name;
			SplitPath(path, out key, out name);
			// SplitPath already turns '/' into '\', so this replace only repeats it.
			key = key.Replace(@"/", @"\");
			try
			{
				using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(GetMyPath(), true);
				if (myKey == null)
					return;
				// Returning quietly when the parent key or subkey is missing makes deleting an
				// absent item a no-op.
				using (RegistryKey subKey = myKey.OpenSubKey(key, true))
				{
					if (subKey == null)
						return;
					// Scans value names so DeleteValue is only called for a name that exists; the
					// match is case-sensitive, unlike registry names.
					foreach (string subKeyName in subKey.GetValueNames())
						if (subKeyName == name)
						{
							subKey.DeleteValue(name);
							break;
						}
				}
			}
			catch (ArgumentException)
			{
				// ignore any "'item name' does not exist" exceptions
			}
		}

		/// <summary>
		/// Deletes the container at the specified path.
		/// </summary>
		/// <param name="path">The reference path for this container.</param>
		public void DeleteUserContainer(string path)
		{
			string key;
			string name;
			SplitPath(path, out key, out name);
			key = key.Replace(@"/", @"\");
			using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(GetMyPath(), true);
			if (myKey == null)
				return;
			using RegistryKey subKey = myKey.OpenSubKey(key, true);
			if (subKey == null)
				return;
			try
			{
				// Removes the named subkey and everything under it; the catch makes a missing key
				// a no-op.
				subKey.DeleteSubKeyTree(name);
			}
			catch (ArgumentException)
			{
				// ignore any "'key name' does not exist" exceptions
			}
		}

		/// <summary>
		/// Gets the secure user property, decrypting & decoding it before returning it.
		/// </summary>
		public IPropertyItem GetSecureUserProperty(string name)
		{
			IPropertyItem? retVal = GetUserProperty(name);

			// A missing or empty stored value yields null instead of an attempt to decrypt.
			if (retVal == null || string.IsNullOrEmpty(retVal.Value))
				return null;

			try
			{
				PropertyItem retPropItem = new PropertyItem(retVal.Name, EncryptUser.DecryptText(retVal.Value));
				return retPropItem;
			}
			catch (CryptographicException)
			{
				return null;
			}
		}

		/// <summary>
		/// Sets the secure user property, encoding and encrypting it before storing it.
		/// </summary>
		public void SetSecureUserProperty(string path, IPropertyItem item)
		{
			// Only the value is encrypted; the item name is stored as plain text.
			IPropertyItem securedItem = new PropertyItem(item.Name, EncryptUser.EncryptText(item.Value));
			SetUserProperty(path, securedItem);
		}

		/// <summary>
		/// Gets a property tree rooted at the given path.
		/// </summary>
		/// <param name="path">The path to the root of the property tree to load.</param>
		/// <returns>Container of property values for the given path, or an empty container if the path contains no properties.</returns>
		public IPropertyContainer GetUserProperties(string path)
		{
			string key;
			string name;
			SplitPath(path, out key, out name);
			// The container is named after the last path segment, so "A/B/C" gives a container
			// named "C". Its items and children are lazy sequences that open the registry only
			// when enumerated.
			return new PropertyContainer(name, EnumerateUserPropertiesText(path), EnumerateUserContainersText(path));
		}

		//Returns the value that is associated with the specified name in the current user's store.
		private IPropertyItem GetUserPropertyText(string name)
		{
			using RegistryKey myKey = Registry.CurrentUser.OpenSubKey(GetMyPath());
			if (myKey == null)
				return null;

			string key;
			string myItem;
			SplitPath(name, out key, out myItem);


			// A name with no '/' is read directly from the application key instead of a subkey.
			if (!string.IsNullOrEmpty(key))
			{
				using RegistryKey subKey = myKey.OpenSubKey(key);
				return subKey == null ? null : MakePropertyItem(myItem, subKey.GetValue(myItem));
			}
			return MakePropertyItem(myItem, myKey.GetValue(myItem));
		}

		/// <summary>
		/// Registry values of any kind are turned into text with ToString; a missing value gives
		/// null, not an item.
		/// </summary>
		private IPropertyItem MakePropertyItem(string name, object value)
		{
			if (value == null)
				return null;

			return new PropertyItem(name, value.ToString());
		}

		// Sets the specified value into the specified name/value pair under the application's HKCU key...
		private void SetUserPropertyText(string path, IPropertyItem item)
		{
			var name = item.Name;
			if (!string.IsNullOrEmpty(path))
				name = $"{path}/{item.Name}";
			var value = item.Value;
			// Null values are stored as empty strings because the registry cannot store a null
			// value.
			if (value == null)
				value = string.Empty;

			// Opens the application key for writing, creating it on first use.
			RegistryKey myKey = Registry.CurrentUser.OpenSubKey(GetMyPath(), true) ?? Registry.CurrentUser.CreateSubKey(GetMyPath());
			using (myKey)
			{
				string key, myItem;
				SplitPath(name, out key, out myItem);
				if (!string.IsNullOrEmpty(key))
				{
					// Missing intermediate subkeys are created, so writes never fail for want of a
					// parent key.
					RegistryKey subKey = myKey.OpenSubKey(key, true) ?? myKey.CreateSubKey(key);

					using (subKey)
						subKey.SetValue(myItem, value);
				}
				else
					myKey.SetValue(myItem, value);
			}
		}

		private void SetUserPropertyBinary(string name, byte[] data)
		{
			RegistryKey myKey = Registry.CurrentUser.OpenSubKey(GetMyPath(), true) ?? Registry.CurrentUser.CreateSubKey(GetMyPath());
			using (myKey)
			{
				SplitPath(name, out var key, out var myItem);
				if (!string.IsNullOrEmpty(key))
				{
					RegistryKey subKey = myKey.OpenSubKey(key, true) ?? myKey.CreateSubKey(key);

					using (subKey)
						subKey.SetValue(myItem, data);
				}
				else
					myKey.SetValue(myItem, data);
			}
		}

		private IEnumerable<IPropertyItem> EnumerateUserPropertiesText(string path)
		{
			// The path is taken relative to the application key, e.g. "Ui/Grid" becomes "<app
			// key>\Ui\Grid".
			path = $"{GetMyPath()}\\{path.Replace(@"/", @"\")}";
			using RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
			// A missing key gives an empty sequence, which matches the "empty container" promise
			// of GetUserProperties.
			if (key == null)
			{
				yield break;
			}

			foreach (string name in key.GetValueNames())
			{
				yield return MakePropertyItem(name, key.GetValue(name));
			}
		}

		private IEnumerable<IPropertyContainer> EnumerateUserContainersText(string path)
		{
			// Keeps the caller's '/' form so child paths can be passed back into
			// GetUserProperties, which expects '/' separators.
			var pathDelimiter = path;
			path = $"{GetMyPath()}\\{path.Replace(@"/", @"\")}";
			using RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
			if (key == null)
			{
				yield break;
			}

			foreach (var name in key.GetSubKeyNames())
			{
				string subPath = $"{pathDelimiter}/{name}";
				// Each child is loaded through GetUserProperties, so the whole subtree is read
				// lazily and recursively.
				yield return GetUserProperties(subPath);
			}
		}

		private IEnumerable<KeyValuePair<string, byte[]>> EnumerateUserPropertiesBinary(string path)
		{
			path = $"{GetMyPath()}\\{path.Replace(@"/", @"\")}";
			using RegistryKey key = Registry.CurrentUser.OpenSubKey(path);
			if (key == null)
			{
				yield break;
			}
			foreach (var name in key.GetValueNames())
			{
				// The cast assumes every value under this key is binary; other value kinds throw
				// InvalidCastException.
				var retval = (byte[])key.GetValue(name);
				yield return new KeyValuePair<string, byte[]>(name, retval);
			}
		}

		/// <summary>
		/// Splits at the last '/': "A/B/C" gives key "A\B" and value "C"; "C" gives key "" and
		/// value "C". The key comes back with '\' separators, ready for the registry.
		/// </summary>
		private void SplitPath(string name, out string key, out string value)
		{
			var pathParts = name.Split('/');
			value = string.Empty;
			if (pathParts.Length > 1)
			{
				key = string.Join(@"/", pathParts, 0, pathParts.Length - 1);
				value = pathParts[pathParts.Length - 1];
			}
			else if (pathParts.Length == 1)
			{
				key = string.Empty;
				value = pathParts[0];
			}
			else
			{
				key = string.Empty;
				value = name.Replace(@"/", @"");
			}
			key = key.Replace(@"/", @"\");
		}

		private string GetMyPath()
		{
			// The registry root can be overridden through the "PelvaVioRegKey" app property, which
			// also honours transient values and the mapped file.
			var myPath = GetAppProperty("PelvaVioRegKey");
			if (string.IsNullOrEmpty(myPath))
				myPath = @"Software/BelnoRenCorporationTest";
			// Written with '/' so it shares the config-path style; converted to the '\' form that
			// HKCU subkey names use.
			return myPath.Replace(@"/", @"\");
		}
		public char PathChar { get { return '/'; } }

		#endregion

		#region Implementation of IConfigurationManagerEx

		public IPropertyItem GetUserProperty(string path, string name)
		{
			return GetUserProperty($"{path}{PathChar}{name}");
		}

		public IPropertyItem GetSecureUserProperty(string path, string name)
		{
			return GetSecureUserProperty($"{path}{PathChar}{name}");
		}

		public void DeleteUserItem(string path, string name)
		{
			DeleteUserItem($"{path}{PathChar}{name}");
		}

		public void SetTransientAppProperty(string name, string value)
		{
			_transientProperties[name] = value;
		}

		public void SetTransientConnectionString(string name, string value)
		{
			_connectionString[name] = value;
		}
		/// <summary>
		/// Replaces any earlier mapped file, and its values then rank between transient values and
		/// the default config file.
		/// </summary>
		public void SetMappedConfigurationFile(string mappedConfigurationFilePath)
		{
			ExeConfigurationFileMap map = new ExeConfigurationFileMap();
			map.ExeConfigFilename = mappedConfigurationFilePath;
			_mappedConfiguration = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
		}
		public LoaderConfigSection GetLoaderConfigSection()
		{
			if (_mappedConfiguration != null)
			{
				// The "loading" section in the mapped file is rebuilt from raw XML, so it does not
				// need a registered section handler in that file.
				ConfigurationSection? loadingConfig = _mappedConfiguration.GetSection("loading");
				if (loadingConfig != null)
				{
					XmlDocument? loadingDoc = new XmlDocument();
					string rawXml = loadingConfig.SectionInformation.GetRawXml();
					if (rawXml == null)
					{
						// Mono keeps no raw XML for the sections of a mapped file: read it from the file.
						XmlDocument file = new XmlDocument();
						file.Load(_mappedConfiguration.FilePath);
						rawXml = file.DocumentElement["loading"].OuterXml;
					}
					loadingDoc.LoadXml(rawXml);
					return new LoaderConfigSection(loadingDoc.FirstChild);
				}
			}
			// Returns null when the default configuration file has no "loading" section.
			return (LoaderConfigSection)System.Configuration.ConfigurationManager.GetSection("loading");
		}

		#endregion

	}
}
