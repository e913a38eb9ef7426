using PelvaVio.Core.EventBroker;
using System;


namespace PelvaVio.Client.ContextManagement.Interfaces
{
    /// <summary>
    /// An EventArgs that indicates that you should request a backup
    /// from the object whose IApplicationContext is attached.
    /// This could be an old object, since HostInfo is no longer attached.
    /// </summary>
    public class RequestBackupNowEventArgs : DataEventArgs<IApplicationContextBackup>
    {
        public const string EventTopic = "event://PelvaVio/BackupRequestNow";
        
        public delegate void EventDelegate(object sender, RequestBackupNowEventArgs args);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="database">Object containing request to backup now.</param>
        public RequestBackupNowEventArgs(IApplicationContextBackup database) : base(database)
        {
        }

        public static void Publish(object sender, IApplicationContextBackup database)
        {
            // The trailing true flag is passed to the broker, and this topic carries no QuickBooks
            // segment.
            ServiceManager.Instance.Get<IEventBroker>().Publish<EventDelegate>(EventTopic, sender, new RequestBackupNowEventArgs(database), true);
        }
    }

   
}
