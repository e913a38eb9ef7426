/*
 * Integer codes for the event category of an activity log update; NotificationBroker skips the
 * read code.
 */
namespace PelvaVio.Client.DataModel.Notification
{
    public class ActivityLogEventCategory
    {
        public const int CategoryCreate = 0;
        public const int CategoryRead = 1;
        public const int CategoryUpdate = 2;
        public const int CategoryDelete = 3;
    }
}
