/*
 * Collects reasons for cancelling a shutdown. Each CancelShutdown call adds one reason, Cancel
 * becomes true once any reason exists, and MessageDetail joins the reasons for display.
 */
using System;
using System.Collections.Generic;

namespace PelvaVio.Client.Common.Interfaces.Events
{
    public class ShutdownRequestEventArgs : EventArgs
    {
        // the event's topic
        public const string EventTopic = "event://PelvaVio/ShutdownRequest";

        private List<string> _cancel = new List<string>();

        public bool Cancel
        {
            get { return _cancel.Count > 0; }
        }

        public string MessageTitle
        {
            get { return Resources.ShutdownCanceled; }
        }
        public string MessageDetail
        {
            // Reasons are joined with the platform newline in the order they were added; with no
            // reasons the result is empty.
            get { return string.Join(System.Environment.NewLine, _cancel.ToArray()); }
        }

        public void CancelShutdown(string why)
        {
            _cancel.Add(why);
        }
    }
}
