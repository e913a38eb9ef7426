namespace PelvaVio.Core.Services
{
    using System;

    /// <summary>
    /// A registered factory: the service manager hands out what Make returns for the requested
    /// type instead of the factory itself.
    /// </summary>
    public interface IServiceFactory
    {
        object Make(Type t);
    }
}
