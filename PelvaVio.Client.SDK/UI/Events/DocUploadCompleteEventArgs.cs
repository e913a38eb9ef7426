/*
 * Event data that carries no fields and can only be created through Publish. Publish fires it on
 * the global event context and logs any exception as a warning.
 */
using System;
using PelvaVio.Core.Log;

namespace PelvaVio.Client.SDK.UI.Events
{
    public class DocUploadCompleteEventArgs : EventArgs
    {
        private static readonly ILog Logger = LogManager.GetLogger();

        public static void Publish(object owner)
        {
            try
            {
                EventContext.Global.Fire(owner, new DocUploadCompleteEventArgs());
            }
            catch(Exception ex)
            {
                Logger.Warn(ex);
            }
        }

        private DocUploadCompleteEventArgs()
        { }
    }
}
