/*
 * Defines one hook that is called with an opened user context and returns an IDisposable to the
 * caller.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    public interface IContextUIProvider
    {
        IDisposable OnOpenContext(IUserContext context);
    }
}
