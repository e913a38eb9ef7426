/*
 * Defines the handler delegate and the serializable args for status messages, which carry the
 * message text as their data.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.Status
{
    public delegate void StatusMessageEventHandler(object sender, StatusMessageEventArgs args);

    [Serializable]
    public sealed class StatusMessageEventArgs : DataEventArgs<string>
    {
        public StatusMessageEventArgs(string message) : base(message) { }
    }
}
