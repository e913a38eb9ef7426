/*
 * Application pump that can also receive an informational message string.
 */
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.QuickBooks
{
    public interface IEventHandler : IApplicationPump
    {
        void Inform(string strMessage);
    }
}
