/*
 * Holds one client adapter registration (a type plus its location, configuration and load
 * priority), built either from explicit values or from a parsed LoadStatement. As an ILoadStrategy
 * it is identified by Key, and Load and Unload add or remove the type in the client importer
 * factory held by ServiceManager. ToString turns the entry back into load-statement text.
 */
using System;

using PelvaVio.Core.Services;
using PelvaVio.Core.Log;

namespace PelvaVio.Shared.Lib.ClientAdapter.Implementation
{
    public class ConfigurationEntry : ILoadStrategy
    {
        private static readonly ILog Logger = LogManager.GetLogger();
        private readonly Type _type;
        private readonly ServiceLocation _location;
        private readonly ServiceConfiguration _configuration;
        private readonly ServiceLoadPriority _priority;

        public ConfigurationEntry(Type type, ServiceLocation location, ServiceConfiguration configuration, ServiceLoadPriority priority)
        {
            _type = type;
            _location = location;
            _configuration = configuration;
            _priority = priority;
        }

        /// <summary>
        /// The type comes from resolving the statement's fifth attribute through TypeKey, so the
        /// statement must carry at least five attributes.
        /// </summary>
        public ConfigurationEntry(LoadStatement statement)
        {
            _location = statement.Location;
            _priority = statement.Priority;
            _configuration = statement.Configuration;
            _type = new Core.Utils.TypeKey(statement.Attributes[4]).ResolveType();
        }

        #region Properties

        public Type Type
        {
            get { return _type; }
        }

        public ServiceLocation Location
        {
            get { return _location; }
        }

        public ServiceConfiguration Configuration
        {
            get { return _configuration; }
        }

        public ServiceLoadPriority Priority
        {
            get { return _priority; }
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Hands the type's string form to LoadStatement as the extra attribute, alongside the
            // entry itself.
            return LoadStatement.ConvertToString(this, new[] { LoadStatement.TypeToString(Type) });
        }
        
        #endregion

        #region ILoadStrategy Members

        /// <summary>
        /// Fetched from ServiceManager on every access and cast to the concrete Factory, so the
        /// registered IClientImporterFactory must be a Factory for Load and Unload to work.
        /// </summary>
        static private Factory Factory
        {
            get { return (Factory)ServiceManager.Instance.Get<IClientImporterFactory>(); }
        }

        public virtual string Key
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                // The result is LoadKey, a colon, then the type's string form, e.g.
                // "ClientAdapter:" followed by TypeToString(Type); a subclass that overrides
                // LoadKey changes only the prefix.
                sb.AppendFormat("{0}:{1}", LoadKey, LoadStatement.TypeToString(Type));

                return sb.ToString();
            }
        }

        public virtual string LoadKey
        {
            get { return "ClientAdapter"; }
        }

        public virtual void Load()
        {
            // Unload removes the same Type from the factory that Load adds.
            Factory.AddAdapter(Type);
        }

        public virtual void Unload()
        {
            Factory.RemoveAdapter(Type);
        }

        #endregion
    }
}
