/*
 * Disconnected state that reports SignInRequired. On each network-available notification it moves
 * to a new StartState once the service's Ping probe succeeds, and otherwise stays put.
 */
using System;
using PelvaVio.Client.Common.Interfaces;

namespace PelvaVio.Client.Web.Implementation.StateManagement
{
    class MaintenanceState : DisconnectedStateBase
    {
        internal MaintenanceState(ConnectionManager manager, Exception error)
            : base(manager, SignInStatus.SignInRequired, error)
        {
        }

        internal override State NetworkAvailable()
        {
            // The probe runs at most once a minute; calls in between return the cached result.
            if (!IsWebServiceAccessible())
            {
                return this;
            }

            return new StartState(ConnectionManager);
        }
    }
}
