/*
 * Defines the error payload for OnError: message and stack trace text, plus a GetException
 * accessor with an out parameter and a bool result, wrapped in serializable event args.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.Status
{
    public delegate void ErrorDetailEventHandler(object sender, ErrorDetailEventArgs args);

    [Serializable]
    public sealed class ErrorDetailEventArgs : DataEventArgs<IErrorDetails>
    {
        public ErrorDetailEventArgs(IErrorDetails error) : base(error) { }
    }

    public interface IErrorDetails
    {
        string Message { get; }
        string StackTrace { get; }
        bool GetException(out Exception details);
    }
}
