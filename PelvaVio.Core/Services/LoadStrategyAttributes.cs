/*
 * Defines two load strategies, each with an attribute that names it and builds it from a
 * LoadStatement. A singleton entry registers one type as a singleton with ServiceManagerImpl. A
 * service entry extends it to register an interface bound to a newly constructed implementation.
 * Both entries can be built from explicit values or from a statement whose positional Attributes
 * hold type names, and Load and Unload add and remove the same registration.
 */
namespace PelvaVio.Core.Services
{
    using System;
    using PelvaVio.Core.Log;
    using PelvaVio.Core.Utils;

    public class SingletonLoadStrategyAttribute : LoadStrategyAttribute
    {
        public override string Key
        {
            get { return StaticKey; }
        }

        public override ILoadStrategy Create(LoadStatement statement)
        {
            return new SingletonConfigurationEntry(statement);
        }

        /// <summary>
        /// This key is shared with SingletonConfigurationEntry.LoadKey, so an entry's key prefix
        /// matches the attribute that creates it.
        /// </summary>
        public static string StaticKey
        {
            get { return "Singleton"; }
        }
    }

    /// <summary>
    /// Tags the entry class with the attribute whose Create builds it from a statement.
    /// </summary>
    [SingletonLoadStrategyAttribute]
    public class SingletonConfigurationEntry : ILoadStrategy
    {
        protected Type _type;
        protected ServiceLocation _location;
        protected ServiceConfiguration _configuration;
        protected ServiceLoadPriority _priority;


        public SingletonConfigurationEntry(Type type, ServiceLocation location, ServiceConfiguration configuration, ServiceLoadPriority priority)
        {
            _type = type;
            _location = location;
            _configuration = configuration;
            _priority = priority;
        }

        public SingletonConfigurationEntry(LoadStatement statement)
        {
            _location = statement.Location;
            _priority = statement.Priority;
            _configuration = statement.Configuration;
            // The type name sits at Attributes[4]. In a service statement that slot holds the
            // interface instead, which is why the service constructor passes its own resolved type
            // to the other base constructor.
            _type = new TypeKey(statement.Attributes[4]).ResolveType();
        }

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

        public override string ToString()
        {
            return LoadStatement.ConvertToString(this, LoadStatement.TypeToString(Type));
        }

        /// <summary>
        /// Identifies the entry as LoadKey and the type text joined by a colon, for example
        /// Singleton:&lt;type text&gt;. Subclasses override both parts.
        /// </summary>
        public virtual string Key
        {
            get
            {
                var builder = new System.Text.StringBuilder();
                builder.AppendFormat("{0}:{1}", LoadKey, LoadStatement.TypeToString(Type));
                return builder.ToString();
            }
        }

        public virtual string LoadKey
        {
            get { return SingletonLoadStrategyAttribute.StaticKey; }
        }

        public virtual void Load()
        {
            ServiceManagerImpl.Instance.AddSingleton(Type);
        }

        public virtual void Unload()
        {
            ServiceManagerImpl.Instance.RemoveSingleton(Type);
        }
    }

    public class ServiceLoadStrategyAttribute : LoadStrategyAttribute
    {
        public override string Key
        {
            get { return StaticKey; }
        }

        public override ILoadStrategy Create(LoadStatement statement)
        {
            return new ServiceConfigurationEntry(statement);
        }

        public static string StaticKey
        {
            get { return "Service"; }
        }
    }


    [ServiceLoadStrategyAttribute]
    public class ServiceConfigurationEntry : SingletonConfigurationEntry
    {
        private static ILog Logger = LogManager.GetLogger();

        private Type _interface;

        public ServiceConfigurationEntry(Type inter, Type type, ServiceLocation location, ServiceConfiguration configuration, ServiceLoadPriority priority)
            : base(type, location, configuration, priority)
        {
            _interface = inter;
            ParameterChecker.NotNull(_interface);
        }

        /// <summary>
        /// In a service statement, Attributes[4] is the interface and Attributes[5] the
        /// implementation. The implementation is resolved first because the base constructor runs
        /// before this body.
        /// </summary>
        public ServiceConfigurationEntry(LoadStatement statement)
            : base(new TypeKey(statement.Attributes[5]).ResolveType(), statement.Location, statement.Configuration, statement.Priority)
        {
            _interface = new TypeKey(statement.Attributes[4]).ResolveType();
            // A failed interface lookup logs the whole statement and the raw interface text before
            // ParameterChecker.NotNull checks the value.
            if (_interface == null)
            {
                Logger.WarnFormat("LoadStatement is {0}", statement.ToString());
                Logger.WarnFormat("Interface is {0}", statement.Attributes[4]);
            }
            ParameterChecker.NotNull(_interface);
        }

        public Type Interface
        {
            get { return _interface; }
        }

        public override string ToString()
        {
            return LoadStatement.ConvertToString(this, LoadStatement.TypeToString(Interface), LoadStatement.TypeToString(Type));
        }

        public override void Load()
        {
            // A new implementation instance is constructed on each Load and registered under the
            // interface. Unload removes it by interface alone.
            ServiceManagerImpl.Instance.Add(Interface,
                                            new TypeKey(Type).Construct());
        }

        public override void Unload()
        {
            ServiceManagerImpl.Instance.Remove(Interface);
        }

        public override string LoadKey
        {
            get { return ServiceLoadStrategyAttribute.StaticKey; }
        }

        public override string Key
        {
            get
            {
                var builder = new System.Text.StringBuilder();
                // Produces, for example, Service:<interface text>:<type text>, so two services
                // sharing one implementation type still get distinct keys.
                builder.AppendFormat("{0}:{1}:{2}", LoadKey, LoadStatement.TypeToString(Interface), LoadStatement.TypeToString(Type));
                return builder.ToString();
            }
        }
    }
}
