/*
 * Defines one method that passes an application event along with the HostInfo it concerns.
 */
using PelvaVio.Client.Common.Interfaces.Events;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IInformDispatcher
    {
        void InformApplicationEvent(HostInfo host, IApplicationEvent evnt);
    }
}
