/*
 * Registers importer types by name and routes connection strings to them. AddAdapter and
 * RemoveAdapter construct an IClientImporterTypes from the given type only to read its Name, then
 * add it to or drop it from a case-insensitive map. Create looks up the connection's Source in
 * that map and delegates to the entry found. As an ILoaderLoader it turns load statements into
 * ConfigurationEntry objects under the key "ClientAdapter".
 */
using System;
using System.Collections.Generic;
using PelvaVio.Core.Log;
using PelvaVio.Core.Services;
using PelvaVio.Core.Utils;
using PelvaVio.Shared.Lib.ClientAdapter;
using PelvaVio.Core;
namespace PelvaVio.Shared.Lib.ClientAdapter.Implementation
{
    [ServiceImplementation(ServiceLocation.LocalFileSystem | ServiceLocation.Group | ServiceLocation.Firm, ServiceConfiguration.Client, typeof(IClientImporterFactory),
        Priority = ServiceLoadPriority.System)]
    internal class Factory : IClientImporterFactory, ILoaderLoader
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        public void AddAdapter(Type t)
        {
            var key = new TypeKey(t);
            var properties = key.Construct<IClientImporterTypes>();
            // Dictionary.Add throws if a type whose Name matches, ignoring case, is already
            // registered.
            _adapters.Add(properties.Name, properties);
        }

        public void RemoveAdapter(Type t)
        {
            var key = new TypeKey(t);
            var properties = key.Construct<IClientImporterTypes>();
            // Removing a name that is not present returns false and has no effect.
            _adapters.Remove(properties.Name);
        }

        public IClientImporter Create(AdapterConnectionString connection)
        {
            // An unregistered Source throws KeyNotFoundException, and a null Source throws
            // ArgumentNullException.
            return _adapters[connection.Source].Create(connection);
        }

        private readonly Dictionary<string, IClientImporterTypes> _adapters =
            new Dictionary<string, IClientImporterTypes>(StringComparer.InvariantCultureIgnoreCase);

        public ILoadStrategy Create(LoadStatement statement)
        {
            return new ConfigurationEntry(statement);
        }

        public string Key
        {
            get { return "ClientAdapter"; }
        }

        public IEnumerable<IClientImporterTypes> Enumerate
        {
            get
            {
                // This is a live view of the map, so later additions and removals show through to
                // anyone holding it.
                return _adapters.Values;
            }
        }
    }
}
