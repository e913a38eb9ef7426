/*
 * Assembly and class attributes that tag code for the service loader. An assembly can declare one
 * or more application profiles, each pairing a location with a Production or Test configuration. A
 * class can carry a LoadAttribute that records the location and configuration it applies to. The
 * attribute's Create method turns the tagged class into an ILoadStrategy entry, carrying the
 * attribute's Priority. That entry is either a service registration mapping a registration type to
 * the class, or a singleton entry for the class alone.
 */
using System;

namespace PelvaVio {
  [AttributeUsage(AttributeTargets.Assembly,AllowMultiple=true)]
  public class ApplicationProfileAttribute : Attribute {
    ServiceLocation _location;
    ServiceConfiguration _configuration;
    public ApplicationProfileAttribute(ServiceLocation location, ServiceConfiguration configuration)
    {
      // Only the two concrete configurations are accepted; any other value, such as
      // ServiceConfiguration.All, makes the constructor throw when the attribute is instantiated.
      if (configuration != ServiceConfiguration.Production && configuration != ServiceConfiguration.Test) {
        throw new System.ArgumentOutOfRangeException();
      }
      _location = location;
      _configuration = configuration;
    }
    public ServiceLocation Location
    {
      get {
        return _location;
      }
    }
    public ServiceConfiguration Configuration
    {
      get {
        return _configuration;
      }
    }
  }
  public abstract class LoadAttribute : Attribute {
    readonly ServiceLocation _location;
    readonly ServiceConfiguration _configuration;
    /// <summary>
    /// A public field, so it can be set as a named argument where the attribute is applied; Create
    /// passes it into the entry it builds, and Normal applies when it is not set.
    /// </summary>
    public ServiceLoadPriority Priority = ServiceLoadPriority.Normal;
    protected LoadAttribute(ServiceLocation location, ServiceConfiguration configuration)
    {
      _location = location;
      _configuration = configuration;
    }
    public ServiceLocation Location
    {
      get {
        return _location;
      }
    }
    public ServiceConfiguration Configuration
    {
      get {
        return _configuration;
      }
    }
    /// <summary>
    /// Both overrides below build their entry from the location and configuration passed in here,
    /// not from the Location and Configuration this attribute stores.
    /// </summary>
    public abstract PelvaVio.Core.Services.ILoadStrategy Create(Type declType, ServiceLocation location, ServiceConfiguration configuration);
  }
  [AttributeUsage(AttributeTargets.Class)]
  public class ServiceImplementationAttribute : LoadAttribute {
    readonly Type _registrationType;
    public ServiceImplementationAttribute(
      ServiceLocation location,
      ServiceConfiguration configuration,
      System.Type registrationType
      )
      : base (location,configuration)
    {
      _registrationType = registrationType;
    }
    /// <summary>Registers <paramref name="registrationType"/> for every location and configuration.</summary>
    public ServiceImplementationAttribute(System.Type registrationType)
      : this(ServiceLocation.All, ServiceConfiguration.All, registrationType)
    {
    }
    /// <summary>Registers <paramref name="registrationType"/> for <paramref name="location"/>, in every configuration.</summary>
    public ServiceImplementationAttribute(System.Type registrationType, ServiceLocation location)
      : this(location, ServiceConfiguration.All, registrationType)
    {
    }
    public Type RegistrationType
    {
      get {
        return _registrationType;
      }
    }
    public override PelvaVio.Core.Services.ILoadStrategy Create(Type declType, ServiceLocation location, ServiceConfiguration configuration)
    {
      return new PelvaVio.Core.Services.ServiceConfigurationEntry(RegistrationType,declType,
                                                                         location,configuration,Priority);
    }
  }
  [AttributeUsage(AttributeTargets.Class)]
  public class SingletonAttribute : LoadAttribute {
    public SingletonAttribute(ServiceLocation location, ServiceConfiguration configuration)
      : base (location,configuration)
    {
    }
    public override PelvaVio.Core.Services.ILoadStrategy Create(Type declType, ServiceLocation location, ServiceConfiguration configuration)
    {
      return new PelvaVio.Core.Services.SingletonConfigurationEntry(declType,location,
                                                                         configuration,Priority);
    }
  }
}
