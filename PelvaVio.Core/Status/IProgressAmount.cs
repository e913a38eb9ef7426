/*
 * Defines the progress payload that ProgressChangeEventArgs carries for OnProgress: minimum,
 * maximum and current values plus a percentage, all as ints.
 */
using System;
using PelvaVio.Core.EventBroker;

namespace PelvaVio.Core.Status
{
    public delegate void ProgressChangeEventHandler(object sender, ProgressChangeEventArgs args);

    [Serializable]
    public sealed class ProgressChangeEventArgs : DataEventArgs<IProgressAmount>
    {
        public ProgressChangeEventArgs(IProgressAmount progress) : base(progress) { }
    }

    public interface IProgressAmount
    {
        int Minimum { get; }
        int Maximum { get; }
        int Current { get; }
        int Percentage { get; }
    }
}
