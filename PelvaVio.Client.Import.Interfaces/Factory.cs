/*
 * Service implementation of the client importer factory. It keeps adapter instances keyed by their
 * Name, compared case-insensitively, and creates ConfigurationEntry load strategies for statements
 * under the "ClientAdapter" key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using PelvaVio.Core.Log;
using PelvaVio.Core.Services;

namespace PelvaVio.Client.Import.Interfaces {

	[ServiceImplementation(ServiceLocation.FirstAppDomain, ServiceConfiguration.All, typeof(IClientImporterFactory), Priority = ServiceLoadPriority.Neutral)]
	class Factory: IClientImporterFactory, ILoaderLoader {
		private readonly Dictionary<string,IClientImporterTypes> _adapters = new Dictionary<string, IClientImporterTypes>(StringComparer.InvariantCultureIgnoreCase);

		/// <summary>
		/// Constructs a fresh instance of the type to read its Name; Dictionary.Add throws if an
		/// adapter with that name is already registered.
		/// </summary>
		public void AddAdapter(Type t) {
			PelvaVio.Core.Utils.TypeKey key = new PelvaVio.Core.Utils.TypeKey(t);
			IClientImporterTypes creator = key.Construct<IClientImporterTypes>();
			_adapters.Add(creator.Name, creator);
		}

		/// <summary>
		/// Constructs another instance only to learn which name to remove; an unknown name is
		/// ignored.
		/// </summary>
		public void RemoveAdapter(Type t) {
			PelvaVio.Core.Utils.TypeKey key = new PelvaVio.Core.Utils.TypeKey(t);
			IClientImporterTypes value = key.Construct<IClientImporterTypes>();
			_adapters.Remove(value.Name);
		}

		public ILoadStrategy Create(LoadStatement statement) {
			return new ConfigurationEntry(statement);
		}

		public string Key {
			get { return "ClientAdapter"; }
		}

		public IEnumerable<IClientImporterTypes> Enumerate {
			get {
				// Ordered by each adapter's ToString, descending.
				return _adapters.Values.OrderByDescending(v => v.ToString());
			}
		}
	}
}
