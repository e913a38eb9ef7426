/*
 * Supplies an IServiceRunner that treats the service as always running. The factory returns one
 * shared instance for any endpoint and key, and Start does nothing. The test registration reuses
 * the same behaviour.
 */
using PelvaVio.Core.Configuration;

namespace PelvaVio.Client.Communications
{
    [ServiceImplementation(ServiceLocation.Client, ServiceConfiguration.Live, typeof(IServiceRunnerFactory))]
    class LocalServiceRunner : IServiceRunner, IServiceRunnerFactory
    {
        private static readonly LocalServiceRunner _instance = new LocalServiceRunner();
        
        IServiceRunner IServiceRunnerFactory.Create(string endpoint, string instanceKey)
        {
            return _instance;
        }

        bool IServiceRunner.IsRunning
        {
            get { return true; }
        }

        void IServiceRunner.Start(int timeout) { return; }
    }

    [ServiceImplementation(ServiceLocation.Service, ServiceConfiguration.Test, typeof(IServiceRunnerFactory))]
    class TestServiceRunner : LocalServiceRunner { }
}
