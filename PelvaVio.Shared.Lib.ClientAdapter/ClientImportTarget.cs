/*
 * Attribute that can be applied to a class more than once, each time marking it as a
 * client-configuration load target at the given location. Create turns each use into a
 * ConfigurationEntry that carries the declaring type and the attribute's Priority.
 */
using System;
using PelvaVio.Core.Services;
using PelvaVio.Shared.Lib.ClientAdapter.Implementation;
namespace PelvaVio.Shared.Lib.ClientAdapter
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ClientImportTarget : LoadAttribute
    {
        public ClientImportTarget(ServiceLocation location) : base(location, ServiceConfiguration.Client) { }

        public override ILoadStrategy Create(Type declType, ServiceLocation location,
            ServiceConfiguration configuration)
        {
            return new ConfigurationEntry(declType, location, configuration, Priority);
        }
    }
}
