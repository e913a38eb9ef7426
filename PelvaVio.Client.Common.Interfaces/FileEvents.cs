/*
 * Declares the backup and restore request events as application action events, each giving its own
 * topic to the shared generic base.
 */
namespace PelvaVio.Client.Common.Interfaces
{
    public class RequestBackupEventArgs : Events.ApplicationActionEvent<RequestBackupEventArgs>
    {
        public const string EventTopic = "event://PelvaVio/BackupRequest";
        /// <summary>
        /// The override hands this class's topic constant to the base; the restore event does the
        /// same with its own.
        /// </summary>
        protected override string GetEventTopic()
        {
            return EventTopic;
        }
    }

    public class RequestRestoreEventArgs : Events.ApplicationActionEvent<RequestRestoreEventArgs>
    {
        public const string EventTopic = "event://PelvaVio/RestoreRequest";
        protected override string GetEventTopic()
        {
            return EventTopic;
        }
    }
}
