/*
 * Contract for an object that dispatches a sender and event args.
 */
using System;

namespace PelvaVio.Core.EventBroker
{
    public interface IEventDispatcher
    {
        void Dispatch(object sender, EventArgs args);
    }
}
