/*
 * Load strategy that registers one adapter type with the client importer factory. Load adds the
 * type and Unload removes it, each through the factory fetched from the service manager at call
 * time. An entry is built either from an attribute's values or from a parsed load statement, and
 * its Key joins the "ClientAdapter" load key with the type's string form.
 */
using System;

using PelvaVio.Core.EventBroker;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Import.Interfaces {

	class ConfigurationEntry : ILoadStrategy {
		private readonly Type _type;
		private readonly ServiceLocation _location;
		private readonly ServiceConfiguration _configuration;
		private readonly ServiceLoadPriority _priority;

		public ConfigurationEntry(Type type, ServiceLocation location, ServiceConfiguration configuration, ServiceLoadPriority priority) {
			_type = type;
			_location = location;
			_configuration = configuration;
			_priority = priority;
		}


		/// <summary>
		/// Rebuilds an entry from a load statement; the adapter type is resolved from the
		/// statement's attribute at index 4.
		/// </summary>
		public ConfigurationEntry(LoadStatement statement) {
			_location = statement.Location;;
			_priority = statement.Priority;
			_configuration = statement.Configuration;
			_type = new PelvaVio.Core.Utils.TypeKey(statement.Attributes[4]).ResolveType();
		}

		public Type Type { get { return _type; } }

		public ServiceLocation Location { get { return _location; } }

		public ServiceConfiguration Configuration { get { return _configuration; } }

		public ServiceLoadPriority Priority { get { return _priority; } }

		public override string ToString() {
			return LoadStatement.ConvertToString(this, LoadStatement.TypeToString(Type));
		}

  		private static readonly ILog Logger = LogManager.GetLogger();


		/// <summary>
		/// With a type whose string form is T this yields "ClientAdapter:T"; a subclass that
		/// overrides LoadKey changes the prefix.
		/// </summary>
		public virtual string Key {
			get {
				System.Text.StringBuilder builder = new System.Text.StringBuilder();
				builder.AppendFormat("{0}:{1}", LoadKey, LoadStatement.TypeToString(Type));
				return builder.ToString();
			}
		}

		public virtual string LoadKey {
			get {
				return "ClientAdapter";
			}
		}

		/// <summary>
		/// Looked up on every access rather than cached, so a factory must be registered before
		/// Load or Unload runs.
		/// </summary>
		private static IClientImporterFactory Factory {
			get { return ServiceManager.Instance.Get<IClientImporterFactory>(); }
		}

		public virtual void Load() {
			Factory.AddAdapter(Type);
		}

		public virtual void Unload() {
			Factory.RemoveAdapter(Type);
		}
	}
}
