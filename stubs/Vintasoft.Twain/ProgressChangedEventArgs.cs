// Stand-in for the Vintasoft.Twain SDK, written for this project: the progress of an image transfer.
using System;

namespace Vintasoft.Twain
{
    public class ProgressChangedEventArgs : EventArgs
    {
        public ProgressChangedEventArgs(Action action, float percentComplete)
        {
            Action = action;
            PercentComplete = percentComplete;
        }

        public Action Action { get; private set; }
        public float PercentComplete { get; private set; }
    }
}
