using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// Delegate to create a context manager
    /// </summary>
    /// <param name="lookup"></param>
    /// <returns>Context Manager for the specified host</returns>
    public delegate IHostContextManager CreateHostContextMgrDelegate(IDatabaseLookup lookup);
}
