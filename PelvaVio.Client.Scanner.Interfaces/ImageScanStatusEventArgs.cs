/*
 * Defines serializable, immutable event data carrying a scan's progress value and status message,
 * both fixed in the constructor.
 */
using System;

namespace PelvaVio.Client.Scanner.Interfaces
{
    [Serializable]
    public sealed class ImageScanStatusEventArgs : EventArgs
    {
        public readonly int Progress;
        public readonly string Message;

        public ImageScanStatusEventArgs(int progress, string message)
        {
            Progress = progress;
            Message = message;
        }
    }
}
