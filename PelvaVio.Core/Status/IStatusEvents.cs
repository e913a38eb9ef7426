/*
 * Declares the four events a status source raises: messages, clear, progress changes and errors.
 */
using System;

namespace PelvaVio.Core.Status
{
    public interface IStatusEvents
    {
        event StatusMessageEventHandler OnStatusMessage;
        event EventHandler OnClearStatus;
        event ProgressChangeEventHandler OnProgress;
        event ErrorDetailEventHandler OnError;
    }
}
