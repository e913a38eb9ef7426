/*
 * Defers another application event until the host's context manager reports the database open for
 * the stored details. With null details, that check is skipped and the event is published straight
 * away.
 */
using PelvaVio.Client.Common.Interfaces.Events;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public class ForceCurrentDetailsEvent : IApplicationEvent
    {
        readonly IApplicationContextDetails _details;
        readonly IApplicationEvent _evnt;

        public ForceCurrentDetailsEvent(IApplicationContextDetails details, IApplicationEvent evnt)
        {
            _details = details;
            _evnt = evnt;
        }

        void IApplicationEvent.Publish(HostInfo hostInfo)
        {
            // Make sure we are open first
            if (_details != null && ServiceManager.Instance.Get<IContextManager>()[hostInfo].EnsureIsOpen(_details) == false)
            {
                // If the open fails, the wrapped event is dropped, and nothing is reported to the
                // caller.
                return;
            }
            
            _evnt.Publish(hostInfo);
        }
    }
}
